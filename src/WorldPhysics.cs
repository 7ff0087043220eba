using Microsoft.Xna.Framework;

namespace _490final
{

    class WorldPhysics
    {
        /// <summary>
        /// Set per frame; a larger value makes falls look quicker.
        /// </summary>
        private static float g = 0.098f;

        /// <summary>
        /// World gravity. Smaller magnitudes are easier on the
        /// eye.
        /// </summary>
        public static float Gravity
        {
            get { return g; }
            set { g = value; }
        }
    }
}
