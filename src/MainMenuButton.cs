using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace _490final
{
    class MainMenuButton : XNACS1Lib.XNACS1Rectangle
    {
        public enum MenuPress { levelSelect, credits, exitGame, nothing, kelvinMode };         // Keep track of what the player sees depending on the
                                                                    // game state
        private MenuPress myType;

        // constructor we write = custom constructor; we call this on
        // our own rather than asking the system to load it.

        public MainMenuButton(MenuPress newType)
        {
            myType = newType;
        }

        /// <summary>
        /// Converts the touch to world space first. The bounds are strict, so a touch exactly on an
        /// edge misses.
        /// </summary>
        public bool touchedMe(Vector2 Position)
        {
            Position = FinalGame.screenToWorld(Position);
            if (Position.Y > LowerLeft.Y &&
                Position.Y < LowerLeft.Y + Height &&
                Position.X > LowerLeft.X &&
                Position.X < LowerLeft.X + Width)
                return true;
            else
                return false;
        }

        public MenuPress getMenuPress()
        {
            return myType;
        }
    }
}
