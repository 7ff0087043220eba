// Stand-in for XNACS1Lib's XNACS1Rectangle.
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    /// <summary>
    /// A box around its Center, turned by RotateAngle.
    /// </summary>
    public class XNACS1Rectangle : XNACS1Primitive
    {
        public XNACS1Rectangle()
            : this(Vector2.Zero, 1, 1)
        {
        }

        public XNACS1Rectangle(Vector2 center, float width, float height)
            : base(center, new Vector2(width, height))
        {
        }

        public XNACS1Rectangle(Vector2 center, float width, float height, string texture)
            : this(center, width, height)
        {
            Texture = texture;
        }

        public float Width { get { return Size.X; } set { Size = new Vector2(value, Size.Y); } }
        public float Height { get { return Size.Y; } set { Size = new Vector2(Size.X, value); } }

        /// <summary>
        /// The lower-left corner of the unturned box.
        /// </summary>
        public Vector2 LowerLeft { get { return Center - Size / 2; } }
    }
}
