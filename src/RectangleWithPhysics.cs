/*
 * Rectangle that resolves collisions of circles and rectangles against itself in its own rotated
 * frame. UpdateAgainst checks the other object is drawn and colliding, and Clip picks a handler by
 * shape. Each handler splits the offset and velocity into a tangent along FrontDirection and a
 * normal toward the object, pushes the object out of the nearer face, and reverses the velocity
 * component across that face. Circles also lose speed to friction and elasticity, can trigger an
 * impact sound, and are told when they rest on this rectangle if they are Money.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using XNACS1Lib;

namespace _490final
{
    public abstract class RectangleWithPhysics : XNACS1Rectangle
    {
        /// <summary>
        /// Fraction of a circle's radius below which a normal speed is zeroed so the circle can
        /// come to rest; Cannon also uses it as the hole's normal offset.
        /// </summary>
        protected const float kError = 0.05f;
        /// <summary>
        /// Places pushed circles 0.1% beyond contact distance so they do not count as overlapping
        /// on the next check.
        /// </summary>
        protected const float kVectorTol = 1.001f;
        /// <summary>
        /// Fraction of tangential speed removed on circle contact: 0.1 keeps 90%.
        /// </summary>
        protected float friction;
        /// <summary>
        /// Fraction of normal speed kept after a circle bounces.
        /// </summary>
        protected float elasticity;

        public RectangleWithPhysics(Vector2 center, float width = 5, float height = 5, float rotation = 0, float static_friction = 0.0f, float bounciness = 0.0f) : base(center, width, height)
        {
            friction = static_friction;
            elasticity = bounciness;

            RotateAngle = rotation;
        }

        public virtual void UpdateAgainst(XNACS1Primitive obj = null)
        {
            if (obj != null)
            {
                // Objects already taken out of the draw set are skipped, so removed pieces stop
                // colliding.
                if (obj.IsInAutoDrawSet()) { 
                    if (Collided(obj))
                    {
                        Clip(obj);
                    }
                }
            }
        }

        public virtual void Update() { }

        #region Clipping/Collision logic
        protected virtual void Clip(XNACS1Primitive obj)
        {
            // Circle is checked before rectangle, and any other primitive type is ignored.
            if (obj is XNACS1Circle)
            {
                CollideWithCircle((XNACS1Circle)obj);
            }
            else if (obj is XNACS1Rectangle)
            {
                CollideWithRectangle((XNACS1Rectangle)obj);
            }
        }

        private void PushInT(XNACS1Circle circle, float dT, float dN, Vector2 T, Vector2 N, ref float velocity_T, ref bool once)
        {
            // Contact distance along T is the circle radius plus half the width. With radius 2 and
            // width 20 that is 12, and the circle is placed 12.012 out on dT's side while keeping
            // its normal offset.
            float tolDist = circle.Radius + Width / 2;
            float sign = Math.Sign(dT);
            if (Math.Abs(dT) <= tolDist)
            {
                circle.Center = Center + dN * N + sign * (tolDist * kVectorTol * T);
                velocity_T = velocity_T * -1;
                once = true;
            }
        }

        private void PushInN(XNACS1Circle circle, float dN, Vector2 N, Vector2 ptT, ref float velocity_N, ref bool once)
        {
            float tolDist = circle.Radius + Height / 2;
            float sign = Math.Sign(dN);
            if (Math.Abs(dN) <= tolDist)
            {
                // WorldPhysics.Gravity is added to the normal speed before it is reversed, and the
                // circle is placed just past the face, measured from its foot point ptT on the
                // tangent axis.
                velocity_N = velocity_N + WorldPhysics.Gravity;
                circle.Center = ptT + sign * (tolDist * kVectorTol * N);
                velocity_N = velocity_N * -1;
                once = true;
            }
        }

        protected virtual void CollideWithCircle(XNACS1Circle circle)
        {
            // Setup; for ease of writing, make T and N easy-to-access variables
            Vector2 T = FrontDirection;
            Vector2 P = circle.Center - Center;
            float dT = Vector2.Dot(P, T);
            // ptT is the circle center projected onto the tangent axis, and N points from it to
            // the circle, so dN is the circle's non-negative distance from that axis.
            Vector2 ptT = Center + dT * T;
            Vector2 N = circle.Center - ptT;
            N.Normalize();
            float dN = Vector2.Dot(P, N);


            // Generation decomposition of velocities
            float velocity_T = Vector2.Dot(circle.Velocity, T);
            float velocity_N = Vector2.Dot(circle.Velocity, N);
            bool once = false;

            // These are the gaps between the circle's edge and the rectangle's edges; a negative
            // value means overlap along that axis.
            float dT_adj = (Math.Abs(dT) - circle.Radius) - Width / 2;
            float dN_adj = (Math.Abs(dN) - circle.Radius) - Height / 2;

            if (dT_adj < 0)
            {
                // When both overlap, the deeper tangential overlap means the circle is over a
                // face, so it is pushed out along N. Width 20, height 10, radius 2, dT 3, dN 6
                // gives -9 against -1, so the circle moves to 7.007 along N.
                if (dT_adj < dN_adj)
                {
                    PushInN(circle, dN, N, ptT, ref velocity_N, ref once);
                }
                else
                {
                    PushInT(circle, dT, dN, T, N, ref velocity_T, ref once);
                }
            }
            else if (dN_adj < 0)
            {
                PushInT(circle, dT, dN, T, N, ref velocity_T, ref once);
            }

            if (once)
            {
                // A normal speed below 5% of the radius is dropped to zero. The combined velocity
                // scales the tangent by 1 - friction and the normal by elasticity: vT 2, vN 3,
                // friction 0.1 and elasticity 0.6 give 1.8 along T plus 1.8 along N.
                float stopThreshold = kError * circle.Radius;
                if (Math.Abs(velocity_N) < stopThreshold) { velocity_N = 0; }
                if (Math.Abs(velocity_T) < float.Epsilon) { velocity_T = 0; }
                circle.Velocity = velocity_T * T * (1 - friction) + velocity_N * N * elasticity;
            }

            // Checked whether or not a push happened, so a fast circle touching this rectangle
            // plays the sound on each call.
            if (circle.Velocity.Length() > 1.5f) { PlayImpactSound(); }

            // Any Money that reaches this handler is told it rests on this rectangle, even when no
            // push happened.
            if (circle is Money)
            {
                ((Money)circle).RestingOnSolid(this);
            }
        }

        /// <summary>
        /// Clips 2nd object against self
        /// </summary>
        /// <param name="rectangle">
        /// Object to clip
        /// </param>
        protected virtual void CollideWithRectangle(XNACS1Rectangle rectangle)
        {
            // Setup; for ease of writing, make T and N easy-to-access variables
            Vector2 T = FrontDirection;
            Vector2 P = rectangle.Center - Center;
            float dT = Vector2.Dot(P, T);
            Vector2 ptT = Center + dT * T;
            Vector2 N = rectangle.Center - ptT;
            N.Normalize();
            float dN = Vector2.Dot(P, N);

            // Generation decomposition of velocities
            float velocity_T = Vector2.Dot(rectangle.Velocity, T);
            float velocity_N = Vector2.Dot(rectangle.Velocity, N);

            // detect which type of collision has taken place
            Vector2 T2 = rectangle.FrontDirection;
            // N2 is the other rectangle's front direction turned 90 degrees counter-clockwise,
            // giving its second axis.
            Vector2 N2 = new Vector2(-T2.Y, T2.X);
            Vector2 halfWidth = (rectangle.Width / 2) * T2;
            Vector2 halfHeight = (rectangle.Height / 2) * N2;
            // The other rectangle's center lies within this rectangle's width, so it is pushed out
            // along N; otherwise it is pushed along T.
            if (Math.Abs(dT) < Width / 2)
            {
                // determine distance to push N
                float distN = Vector2.Dot(halfWidth, N) + Vector2.Dot(halfHeight, N);
                float tolN = Math.Abs(distN) + Height / 2;

                if (Math.Abs(dN) < tolN) // push back N
                {
                    // Unlike circles, rectangles get no friction, elasticity or extra tolerance:
                    // only gravity and the sign flip on the normal component.
                    velocity_N = velocity_N + WorldPhysics.Gravity;
                    rectangle.Center = ptT + Math.Sign(dN) * (tolN * N);
                    velocity_N = velocity_N * -1;
                    rectangle.Velocity = velocity_T * T + velocity_N * N;
                }
            }
            else
            {
                // determine distance to push T
                float distT = Vector2.Dot(halfWidth, T) + Vector2.Dot(halfHeight, T);
                float tolT = Math.Abs(distT) + Width / 2;

                if (Math.Abs(dT) < tolT) // push back T
                {
                    // Places the rectangle exactly at the tangential contact distance on dT's side
                    // and reverses only its tangential speed.
                    rectangle.Center = Center + dN * N + Math.Sign(dT) * (tolT * T);
                    velocity_T = velocity_T * -1;
                    rectangle.Velocity = velocity_T * T + velocity_N * N;
                }
            }
        }


        /// <summary>
        /// Does nothing here; subclasses such as MetalRamp override it to play a sound.
        /// </summary>
        protected virtual void PlayImpactSound()
        {
        }
        #endregion
    }
}
