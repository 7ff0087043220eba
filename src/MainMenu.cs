/*
 * A main menu screen made of a full background, a name banner and four buttons whose presses map
 * to level select, credits, exit and kelvinMode. The constructor builds and hides everything. Show
 * lays the pieces out from the world dimensions and adds them to the auto draw set.
 * HandleSingleTap maps a tap to the first button in array order that reports a touch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

using XNACS1Lib;

namespace _490final
{
    class MainMenu
    {
        private XNACS1Rectangle background;
        private XNACS1Rectangle nameBanner;
        MainMenuButton[] buttons;

        public MainMenu()
        {
            background = new XNACS1Rectangle();
            background.Texture = "mainMenuBackground";

            nameBanner = new XNACS1Rectangle();
            nameBanner.Texture = "mainMenuBanner";

            buttons = new MainMenuButton[4];
            buttons[0] = new MainMenuButton(MainMenuButton.MenuPress.levelSelect);
            buttons[0].Texture = "menuButton";
            buttons[0].Label = "Play Game";
            buttons[0].LabelColor = Color.Black;

            buttons[1] = new MainMenuButton(MainMenuButton.MenuPress.credits);
            buttons[1].Texture = "menuButton";
            buttons[1].Label = "Credits";
            buttons[1].LabelColor = Color.Black;

            buttons[2] = new MainMenuButton(MainMenuButton.MenuPress.exitGame);
            buttons[2].Texture = "menuButton";
            buttons[2].Label = "Quit Game";
            buttons[2].LabelColor = Color.Black;

            buttons[3] = new MainMenuButton(MainMenuButton.MenuPress.kelvinMode);
            // Unlike the other three buttons, this one is given no texture.
            buttons[3].Label = "";
            buttons[3].LabelColor = Color.Black;

            Hide();
        }

        public void Show()
        {
            float h = XNACS1Base.World.WorldDimension.Y;
            float w = XNACS1Base.World.WorldDimension.X;

            Vector2 center = XNACS1Base.World.WorldDimension / 2f;
            
            background.Width = w;
            background.Height = h;
            background.Center = center;

            nameBanner.Width = w;
            nameBanner.Height = h * 0.25f;
            // Center is set first to center the banner horizontally, then CenterY moves it to 0.8
            // of the height. With a height of 0.25h, the banner spans 0.675h to 0.925h.
            nameBanner.Center = center;
            nameBanner.CenterY = h * 0.8f;

            buttons[0].Width = buttons[1].Width = buttons[2].Width = w * 0.6f;
            buttons[0].Height = buttons[1].Height = buttons[2].Height = h * 0.1f;
            buttons[0].Center = new Vector2(center.X, h * 0.55f);
            buttons[1].Center = new Vector2(center.X, h * 0.4f);
            buttons[2].Center = new Vector2(center.X, h * 0.25f);

            buttons[3].Width = w * 0.2f;
            buttons[3].Height = h * 0.1f;
            // center.X * 1.8 equals 0.9 of the width, so with a width of 0.2w the button runs from
            // 0.8w to the right edge, near the top at 0.9h.
            buttons[3].Center = new Vector2(center.X * 1.8f, h * 0.9f);
            

            // Only the first three buttons enter the draw set here. The fourth is laid out but not
            // added, while HandleSingleTap still checks all four.
            background.AddToAutoDrawSet();
            nameBanner.AddToAutoDrawSet();
            buttons[0].AddToAutoDrawSet();
            buttons[1].AddToAutoDrawSet();
            buttons[2].AddToAutoDrawSet();
        }

        public void Hide()
        {
            background.RemoveFromAutoDrawSet();
            nameBanner.RemoveFromAutoDrawSet();

            foreach (MainMenuButton b in buttons)
            {
                b.RemoveFromAutoDrawSet();
            }
        }

        public MainMenuButton.MenuPress HandleSingleTap(Vector2 Position)
        {
            foreach (MainMenuButton b in buttons)
            {
                if (b.touchedMe(Position))
                {
                    return b.getMenuPress();
                }
            }
            return MainMenuButton.MenuPress.nothing;
        }
    }
}
