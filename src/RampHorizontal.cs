/*
 * A horizontal ramp with its own texture and component type.
 */
using Microsoft.Xna.Framework;

using XNACS1Lib;

namespace _490final
{
    class RampHorizontal : Ramp
    {
        public static string menuImage = "rampHorizontalButton";
        public static string name = "Horiz Ramp";
        public RampHorizontal(Vector2 center, float width = 20, float height = 10, float rotation = 0, float static_friction = 0.05f, float bounce = 0.9f)
            : base(center, width, height, rotation, static_friction, bounce) {
            // This overrides any rotation argument passed to the base constructor, so this ramp
            // always starts level.
            RotateAngle = 0;
            Texture = "rampHorizontal";
            myType = ComponentType.rampHorizontal; 
        }
    }
}
