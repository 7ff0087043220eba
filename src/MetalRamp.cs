/*
 * Ramp variant with little friction (0.025), strong bounce (0.9), its own texture and type, and a
 * metal impact sound picked at random.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using XNACS1Lib;

namespace _490final
{
    class MetalRamp : Ramp
    {
        public static string menuImage = "metalRampButton";
        public static string name = "Metal Ramp";
        public MetalRamp(Vector2 center, float width = 20, float height = 10, float rotation = 0, float static_friction = 0.025f, float bounce = 0.9f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            Texture = "metalRamp";
            myType = ComponentType.rampMetal;
        }

        protected override void PlayImpactSound()
        {
            // Any value other than 1 or 2 plays the third cue. This is called from
            // CollideWithCircle when the circle's speed exceeds 1.5.
            int num = XNACS1Base.RandomInt(1, 3);
            switch (num)
            {
                case 1:
                    XNACS1Base.PlayACue("MetalImpact1");
                    break;
                case 2:
                    XNACS1Base.PlayACue("MetalImpact2");
                    break;
                default:
                    XNACS1Base.PlayACue("MetalImpact3");
                    break;
            }
        }
    }
}
