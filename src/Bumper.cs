using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace _490final
{
    class Bumper : MachineComponent
    {
        /// <summary>
        /// If a center isn't given, then the placement is set to the top right corner of the screen.
        /// </summary>
        /// <param name="center"></param>
        /// <param name="width"></param>
        public Bumper(Vector2 center, float width = 5.0f, float height = 5.0f, float rotation = 0.0f,
                        float static_friction = 0.0f, float bounciness = 1f)
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            myType = ComponentType.bumper;
        }
    }
}
