/*
 * A rectangle on the level select screen that remembers which choice it stands for. touchedMe
 * turns a screen position into world coordinates before testing it against the rectangle, and
 * getMenuPress returns the stored choice.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace _490final
{
    /// <summary>
    /// Button contained in the level select menu
    /// </summary>
    class LevelSelectButton : XNACS1Rectangle
    {
        public enum LevelSelectPress
        {
            level1,
            level2,
            level3,
            level4,
            level5,
            returnToMain,
            nothing
        }
        LevelSelectPress myType;
        public LevelSelectButton(LevelSelectPress newType) {
            myType = newType;
        }
        public bool touchedMe (Vector2 Position) {
            Position = FinalGame.screenToWorld(Position);
            // Strict comparisons, so a tap exactly on an edge of the rectangle does not count as a
            // hit.
            if (Position.Y > LowerLeft.Y && Position.Y < LowerLeft.Y + Height 
                && Position.X > LowerLeft.X && Position.X < LowerLeft.X + Width)
                return true;
            return false;
        }
        public LevelSelectPress getMenuPress()
        {
            return myType;
        }
    }
}
