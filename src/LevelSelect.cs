/*
 * A full-screen level chooser made of a background and five textured buttons: four map to levels
 * and one returns to the main menu. The constructor builds everything and hides it. Show sizes
 * each piece from the current world dimensions and adds it to the auto draw set, and Hide removes
 * them all. While the screen is shown, callers pass tap positions to HandleSingleTap, which turns
 * each one into a LevelSelectPress value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

using XNACS1Lib;

namespace _490final
{
    class LevelSelect
    {
        private XNACS1Rectangle background;
        /// <summary>
        /// Array order matters, because HandleSingleTap returns the press of the first button in
        /// this order that reports a touch.
        /// </summary>
        LevelSelectButton[] buttons;

        public LevelSelect()
        {
            background = new XNACS1Rectangle();
            background.Texture = "mainMenuBackground";

            buttons = new LevelSelectButton[5];
            buttons[0] = new LevelSelectButton(LevelSelectButton.LevelSelectPress.level1);
            buttons[0].Texture = "menuButton";
            buttons[0].Label = "Level 1";
            buttons[0].LabelColor = Color.Black;

            buttons[1] = new LevelSelectButton(LevelSelectButton.LevelSelectPress.level2);
            buttons[1].Texture = "menuButton";
            buttons[1].Label = "Level 2";
            buttons[1].LabelColor = Color.Black;

            buttons[2] = new LevelSelectButton(LevelSelectButton.LevelSelectPress.level3);
            buttons[2].Texture = "menuButton";
            buttons[2].Label = "Level 3";
            buttons[2].LabelColor = Color.Black;

            buttons[3] = new LevelSelectButton(LevelSelectButton.LevelSelectPress.level4);
            buttons[3].Texture = "menuButton";
            buttons[3].Label = "Level 4";
            buttons[3].LabelColor = Color.Black;

            buttons[4] = new LevelSelectButton(LevelSelectButton.LevelSelectPress.returnToMain);
            buttons[4].Texture = "menuButton";
            buttons[4].Label = "Main Menu";
            buttons[4].LabelColor = Color.Black;

            // The screen starts hidden, so nothing is drawn until Show is called.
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

            // Layout is recomputed on every Show, so it follows the world size at that moment
            // rather than the size at construction.
            buttons[0].Width = buttons[1].Width = buttons[2].Width = buttons[3].Width = buttons[4].Width = w * 0.6f;
            buttons[0].Height = buttons[1].Height = buttons[2].Height = buttons[3].Height = buttons[4].Height = h * 0.1f;
            // Level buttons step down by 0.12 of the height and are 0.1 tall, leaving a gap of
            // 0.02. With h = 100 their centers are 76, 64, 52 and 40, and the main menu button
            // sits lower at 25.
            buttons[0].Center = new Vector2(center.X, h * 0.76f);
            buttons[1].Center = new Vector2(center.X, h * 0.64f);
            buttons[2].Center = new Vector2(center.X, h * 0.52f);
            buttons[3].Center = new Vector2(center.X, h * 0.40f);
            buttons[4].Center = new Vector2(center.X, h * 0.25f);


            background.AddToAutoDrawSet();
            buttons[0].AddToAutoDrawSet();
            buttons[1].AddToAutoDrawSet();
            buttons[2].AddToAutoDrawSet();
            buttons[3].AddToAutoDrawSet();
            buttons[4].AddToAutoDrawSet();
        }

        public void Hide()
        {
            background.RemoveFromAutoDrawSet();

            foreach (LevelSelectButton b in buttons)
            {
                b.RemoveFromAutoDrawSet();
            }
        }

        public LevelSelectButton.LevelSelectPress HandleSingleTap(Vector2 Position)
        {
            foreach (LevelSelectButton b in buttons)
            {
                if (b.touchedMe(Position))
                {
                    return b.getMenuPress();
                }
            }
            // This value is returned when no button reports a touch at the tap position.
            return LevelSelectButton.LevelSelectPress.nothing;
        }
    }
}
