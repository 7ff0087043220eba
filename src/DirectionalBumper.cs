/*
 * A bumper that first applies the usual bumper collision response to a circle. Then, if the circle
 * is moving with any component along the bumper's front direction, it multiplies the circle's
 * whole velocity by a spring factor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

using XNACS1Lib;

namespace _490final
{
    class DirectionalBumper : Bumper
    {
        private float springForce;

        public DirectionalBumper(Vector2 center, float width = 5, float height = 5, float rotation = 0, float static_friction = 0, float bounciness = 0, float spring = 1) : base(center, width, height, rotation, static_friction, bounciness)
        {
            myType = ComponentType.directionalBumper;
            springForce = spring;
        }

        protected override void CollideWithCircle(XNACS1Circle circle)
        {
            base.CollideWithCircle(circle);

            // A positive dot product means the circle is heading frontward. Zero or backward
            // motion leaves the speed unchanged, and the default spring of 1 changes nothing.
            float dot = Vector2.Dot(circle.Velocity, FrontDirection);

            if (Math.Sign(dot) > 0)
                circle.Velocity *= springForce;
        }
    }
}
