/*
 * Machine part that catches a free coin in a hole near its front edge and fires it out again.
 * UpdateAgainst runs the per-coin side of a three-state cycle: while idle, a coin whose center
 * enters the hole is claimed and shooting begins; while shooting, the owned coin is held while the
 * cannon swells and is then launched. Update moves the hole each call and runs the cooldown, which
 * shrinks the cannon and returns it to idle. The hole circle belongs to the cannon and leaves the
 * draw set with it.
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
    class Cannon : MachineComponent
    {
        public static string menuImage = "cannonButton";
        public static string name = "Cannon";
        private enum CannonStates
        {
            idle,
            shooting,
            coolingDown
        }
        /// <summary>
        /// Current phase: UpdateAgainst acts only in idle and shooting, and Update acts only in
        /// coolingDown.
        /// </summary>
        private CannonStates state;
        /// <summary>
        /// Catch zone of radius 5 with an empty texture; Update keeps it placed ahead of Center
        /// along FrontDirection.
        /// </summary>
        XNACS1Circle cannonHole;
        /// <summary>
        /// Shared countdown for the shooting and cooldown phases; with 60 ticks per second,
        /// shooting starts at 30 and cooldown at 15.
        /// </summary>
        int countdownUntilAction;

        public Cannon(Vector2 center, float width = 20, float height = 20, float rotation = 0, float static_friction = 0.1f, float bounciness = 0.6f)
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            myType = ComponentType.cannon;
            Texture = "Cannon";

            cannonHole = new XNACS1Circle(Center, 5);
            cannonHole.Texture = "empty";
            beginIdle();
        }

        /// <summary>
        /// Also takes the hole out of the draw set and drops the reference, so Update and
        /// updateIdle must not run on this cannon afterwards.
        /// </summary>
        public override void RemoveFromAutoDrawSet()
        {
            cannonHole.RemoveFromAutoDrawSet();
            cannonHole = null;

            base.RemoveFromAutoDrawSet();
        }

        private void beginShooting()
        {
            state = CannonStates.shooting;
            countdownUntilAction = (int)(World.TicksInASecond * 0.5f);
        }

        private void beginCooldown()
        {
            state = CannonStates.coolingDown;
            countdownUntilAction = (int)(World.TicksInASecond * 0.25f);
        }

        private void beginIdle()
        {
            // Resets to the base 20 by 20 size because the 1% growth per shooting step and the 1%
            // shrink per cooldown step do not cancel: with 30 and 15 steps the size ends near
            // 1.01^30 / 1.01^15, about 16% too large.
            Width = 20f;
            Height = 20f;
            state = CannonStates.idle;
        }

        private void updateIdle(XNACS1Primitive obj)
        {
            if (obj != null)
            {
                // Only coins that nobody controls can be caught; obj must be a Money, since the
                // cast throws for any other primitive.
                if (!((Money)obj).amIControlled())
                {
                    float distance = Math.Abs(Vector2.Distance(obj.Center, cannonHole.Center));

                    // Counts as inside when the coin center is closer to the hole center than the
                    // radius of 5.
                    if (distance < cannonHole.Radius)
                    {
                        ((Money)obj).setNewOwner(this);
                        beginShooting();
                    }
                }
            }
        }

        private void updateShooting(XNACS1Primitive obj)
        {
            if (obj != null)
            {
                // Counts down only when called with the coin this cannon owns, so other objects
                // passed in do not advance the shot.
                if (((Money)obj).amIControlled() && ((Money)obj).amIYourOwner(this))
                {
                    countdownUntilAction--;
                    Size = Size * 1.01f;
                    if (countdownUntilAction <= 0)
                    {
                        // get velocity
                        Vector2 iVec = this.FrontDirection;
                        Vector2 jVec = this.NormalDirection;

                        // Launch direction is FrontDirection tilted by a random angle of up to
                        // 12.5 degrees. Taking Abs of the sine makes the tilt always lean toward
                        // NormalDirection: theta of -10 degrees gives cos 0.985 and |sin| 0.174,
                        // the same as +10.
                        float standardDeviation = 12.5f;
                        standardDeviation = MathHelper.Clamp(standardDeviation, 0.0f, 90.0f);

                        float theta;
                        theta = 0.0f + XNACS1Base.RandomFloat(-standardDeviation, standardDeviation);
                        theta = theta * (float)Math.PI / 180.0f;

                        // calculate basis unit vectors for E-coordinates
                        float iComponent = (float)Math.Cos(theta);
                        float jComponent = Math.Abs((float)Math.Sin(theta));

                        Vector2 eXVec = (iComponent * iVec) + (jComponent * jVec);

                        // Launch speed is fixed at 4, since eXVec is a unit vector built from cos
                        // and sin.
                        obj.Velocity = 4.0f * eXVec;

                        ((Money)obj).GetMoving();
                        
                        // state transition
                        beginCooldown();
                    }
                }
            }
        }

        public override void UpdateAgainst(XNACS1Primitive obj = null)
        {
            switch (state)
            {
                case CannonStates.idle:
                    updateIdle(obj);
                    break;
                case CannonStates.shooting:
                    updateShooting(obj);
                    break;
                case CannonStates.coolingDown:
                    break;
                default:
                    break;
            }
        }

        public override void Update()
        {
            // The hole sits 35% of the width ahead of Center and kError (5%) of the height along
            // the normal, which is 7 and 1 units for a 20 by 20 cannon. The size used grows and
            // shrinks with the animation.
            Vector2 holeOffsetAlongFront = (Width * 0.35f) * FrontDirection;
            Vector2 holeOffsetAlongNormal = (Height * kError) * NormalDirection;
            cannonHole.Center = Center + holeOffsetAlongFront + holeOffsetAlongNormal;
            cannonHole.TopOfAutoDrawSet();

            switch (state)
            {
                case CannonStates.coolingDown:
                    // Cooldown advances here rather than in UpdateAgainst, so it counts once per
                    // Update call even when no coin is near.
                    countdownUntilAction--;
                    Size = Size / 1.01f;
                    if (countdownUntilAction <= 0)
                    {
                        beginIdle();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
