/*
 * Plain ramp part that defaults to no friction and full bounce, is tinted Chocolate, and reports
 * its type as ramp.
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
    class Ramp : MachineComponent
    {
        const string kTex = "wall2";

        /// <summary>
        /// Bounce 1.0 keeps a circle's normal speed unchanged on impact, and friction 0 keeps its
        /// sliding speed.
        /// </summary>
        public Ramp(Vector2 center, float width = 20, float height = 10, float rotation = 0, float static_friction = 0.0f, float bounce = 1.0f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            Color = Color.Chocolate;

            myType = ComponentType.ramp;
        }
    }
}
