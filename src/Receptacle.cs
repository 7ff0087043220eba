/*
 * A piggy-bank target that counts each circle touching it in a single static tally shared by every
 * receptacle. On each hit it grows, plays a coin sound when the circle is being drawn, and raises
 * Spawner's removeMoney flag.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace _490final
{
    class Receptacle : EnvironmentObject
    {
        /// <summary>
        /// Shared by all receptacles, and reset to zero whenever any receptacle is constructed.
        /// </summary>
        protected static int coinsCaught;
        public static int CoinsCaught { get { return coinsCaught; } }
        public Receptacle(Vector2 center, float width, float height, float rotation = 0.0f)
            : base(center, width, height, rotation, 0.0f, 0.0f)
        {
            coinsCaught = 0;
            Texture = "piggybank";
        }
        protected override void CollideWithCircle(XNACS1Circle circle)
        {
            coinsCaught++;
            Vector2 oldSize = Size;
            // The receptacle grows 1.2% per hit, and raising the centre by half the height gain
            // keeps the bottom edge in place. A height of 10 becomes 10.12, so the centre moves up
            // 0.06.
            Size *= 1.012f;
            float deltaY = (Size.Y - oldSize.Y) / 2;
            CenterY += deltaY;

            if (circle.IsInAutoDrawSet())
            {
                // Values 1 to 4 pick Coin1 to Coin4. Any other value plays Coin5 through the
                // default branch.
                int soundSelector = XNACS1Base.RandomInt(1, 5);
                switch (soundSelector)
                {
                    case 1:
                        XNACS1Base.PlayACue("Coin1");
                        break;
                    case 2:
                        XNACS1Base.PlayACue("Coin2");
                        break;
                    case 3:
                        XNACS1Base.PlayACue("Coin3");
                        break;
                    case 4:
                        XNACS1Base.PlayACue("Coin4");
                        break;
                    default:
                        XNACS1Base.PlayACue("Coin5");
                        break;
                }
            }
            // Set after every hit, even when no sound played.
            Spawner.removeMoney = true;
       }
    }
}
