// Stand-in for XNACS1Lib's World: the window of world units that the screen shows.
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    /// <summary>
    /// The visible window of world units; its height follows the screen's shape, so a world unit
    /// is square on screen.
    /// </summary>
    public class World
    {
        private Vector2 worldMin = Vector2.Zero;
        private Vector2 worldDimension = new Vector2(100, 100 * XNACS1Base.ScreenHeight / (float)XNACS1Base.ScreenWidth);

        /// <summary>
        /// Ticks per second of the game's fixed step; XNACS1Base sets it from TargetElapsedTime.
        /// </summary>
        public int TicksInASecond { get; internal set; } = 60;

        internal Color BackgroundColor { get; private set; } = Color.CornflowerBlue;

        public Vector2 WorldMin { get { return worldMin; } }
        public Vector2 WorldMax { get { return worldMin + worldDimension; } }
        public Vector2 WorldDimension { get { return worldDimension; } }

        /// <summary>
        /// Shows width world units from lowerLeft across the screen; the height is width * 800 / 480.
        /// </summary>
        public void SetWorldCoordinate(Vector2 lowerLeft, float width)
        {
            worldMin = lowerLeft;
            worldDimension = new Vector2(width, width * XNACS1Base.ScreenHeight / XNACS1Base.ScreenWidth);
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        /// <summary>
        /// Screen pixels (Y down) of a world point (Y up).
        /// </summary>
        internal Vector2 ToScreen(Vector2 worldPoint)
        {
            Vector2 fraction = (worldPoint - worldMin) / worldDimension;
            return new Vector2(fraction.X * XNACS1Base.ScreenWidth, (1 - fraction.Y) * XNACS1Base.ScreenHeight);
        }

        /// <summary>
        /// Pixels per world unit.
        /// </summary>
        internal float Scale { get { return XNACS1Base.ScreenWidth / worldDimension.X; } }
    }
}
