// Stand-in for XNACS1Lib's XNACS1Circle.
using Microsoft.Xna.Framework;

namespace XNACS1Lib
{
    /// <summary>
    /// A disc around its Center; its Size is (2r, 2r).
    /// </summary>
    public class XNACS1Circle : XNACS1Primitive
    {
        public XNACS1Circle(Vector2 center, float radius)
            : base(center, new Vector2(2 * radius))
        {
        }

        public float Radius { get { return Size.X / 2; } set { Size = new Vector2(2 * value); } }
    }
}
