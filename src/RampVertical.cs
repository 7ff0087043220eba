using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace _490final
{
    class RampVertical : Ramp
    {
        public static string menuImage = "rampVerticalButton";
        public static string name = "Vert Ramp";

        /// <summary>
        /// If a center isn't given, then the placement is set to the top right corner of the screen.
        /// </summary>
        /// <param name="center"></param>
        /// <param name="width"></param>
        public RampVertical(Vector2 center, float width = 20.0f, float height = 10.0f, float rotation = 0.0f,
                                    float static_friction = 0.05f, float bounce = 0.9f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            // The fixed 90 degrees replaces whatever rotation was passed to the constructor.
            RotateAngle = 90.0f;
            Texture = "rampVertical";
            myType = ComponentType.rampVertical;
        }
    }
}
