/*
 * Abstract physics rectangle that adds nothing to RectangleWithPhysics except that friction and
 * bounciness default to zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace _490final
{
    abstract class EnvironmentObject : RectangleWithPhysics
    {
        public EnvironmentObject(Vector2 center, float width, float height, float rotation = 0, float static_friction = 0.0f, float bounciness = 0.0f)
            : base(center, width, height, rotation, static_friction, bounciness)
        {
        }
    }
}
