/*
 * Shows a credits screen: a full-screen background and a text box of names. Both start hidden.
 * Show sizes them from the world dimensions and adds them to the draw set, and Hide takes them
 * out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace _490final
{
    class Credits
    {
        private XNACS1Lib.XNACS1Rectangle background;
        private XNACS1Lib.XNACS1Rectangle names;      

        public Credits()
        {
            background = new XNACS1Lib.XNACS1Rectangle(); //setup background
            background.Texture = "mainMenuBackground";            

            names = new XNACS1Lib.XNACS1Rectangle(); //write names
            names.Texture = "empty";
            names.Label = "Team Blueheron\n\nAlex Carter\nJordan Ellis\nSam Rivera";
            names.LabelColor = Color.Black;

            // Starts hidden, so nothing is drawn until Show is called.
            Hide();
        }
        public void Show()
        {
            // World dimensions are read on every Show, so the layout follows the world size at
            // that moment.
            float wd_y = XNACS1Lib.XNACS1Base.World.WorldDimension.Y;
            float wd_x = XNACS1Lib.XNACS1Base.World.WorldDimension.X;
            Vector2 halfWay = XNACS1Lib.XNACS1Base.World.WorldDimension / 2;

            background.Width = wd_x;
            background.Height = wd_y;
            background.Center = halfWay;

            names.Width = wd_x;
            names.Height = .25f * wd_y;
            names.Center = halfWay;
            // Overrides the Y taken from halfWay. For a 100 by 60 world, the names box is 100 wide
            // and 15 tall, centred at (50, 48).
            names.CenterY = wd_y * .8f;

            background.AddToAutoDrawSet();          
            names.AddToAutoDrawSet();            
        }

        public void Hide()
        {
            background.RemoveFromAutoDrawSet();            
            names.RemoveFromAutoDrawSet();  
        }
    }
}
