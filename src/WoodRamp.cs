/*
 * A Ramp that sets the wood texture and the rampWood component type, and plays one of three wood
 * impact cues at random.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace _490final
{
    class WoodRamp : Ramp
    {
        /// <summary>
        /// Static, so the image and name can be read without an instance.
        /// </summary>
        public static string menuImage = "woodRampButton";
        public static string name = "Wood Ramp";
        public WoodRamp(Vector2 center, float width = 20, float height = 10, float rotation = 0, float static_friction = .05f, float bounce = .75f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            Texture = "woodRamp";
            myType = ComponentType.rampWood;
        }
        protected override void PlayImpactSound()
        {
            // playes ramp noise
            int sound = XNACS1Base.RandomInt(1, 3);
            switch (sound)
            {
                case 1: XNACS1Base.PlayACue("WoodImpact1"); break;
                case 2: XNACS1Base.PlayACue("WoodImpact2"); break;
                // The default arm catches every value other than 1 and 2, so a cue plays whatever
                // the upper bound of RandomInt's range is.
                default: XNACS1Base.PlayACue("WoodImpact3"); break;
            }
        }
    }
}
