using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace _490final
{
    class RampIncreasing : Ramp
    {
        /// <summary>
        /// For storing images of the ramp
        /// </summary>
        public static string menuImage = "rampIncreasingButton";
        /// <summary>
        /// For storing the names of the image and of the ramp
        /// </summary>
        public static string name = "Increasing Ramp";

        /// <summary>
        /// If a center isn't given, then the placement is set to the top right corner of the screen.
        /// </summary>
        /// <param name="center"></param>
        /// <param name="width"></param>
        public RampIncreasing(Vector2 center, float width = 20.0f, float height = 10.0f, float rotation = 0.0f,
                                    float static_friction = 0.05f, float bounce = 0.9f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            // The fixed 45 degrees replaces whatever rotation was passed to the constructor.
            // Sets the ramp rotation (left to right is top to bottom) (ramps will only be created at
            // 45 degree angles) (signs change depending on the ramp)
            base.RotateAngle = 45.0f;
            // The texture for the ramp
            base.Texture = "rampIncreasing";
            // Sets the ramp to rampIncreasing, which lets another class be able to access it
            // and detect which ramp is actually being used.
            myType = ComponentType.rampIncreasing;
        }
    }
}
