using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace _490final
{
    class Wall : EnvironmentObject
    {
        private string kTex = "";
        /// <summary>
        /// If a center isn't given, then the placement is set to the top right corner of the screen.
        /// </summary>
        /// <param name="center"></param>
        /// <param name="width"></param>
        public Wall(Vector2 center, float width = 5, float height = 5, float rotation = 0.0f, float bounce = 0.0f, float static_friction = 0.0f)
            : base(center, width, height, rotation, static_friction, bounce)
        {
            Color = Color.Bisque;
            Label = "Wall";
        }
    }
}
