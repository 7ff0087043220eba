/*
 * An animated lifter that carries coins upward and then flings them. UpdateAgainst takes a Money
 * object. If a free coin lies inside the lifter's rectangle, the lifter claims it. On later calls,
 * a coin the lifter owns is pushed along the normal direction and rotated as if rolling. Once the
 * coin is past the top, it gets a launch velocity and GetMoving is called on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

using XNACS1Lib;

namespace _490final
{
    class Mover : MachineComponent
    {
        public static string menuImage = "lifterButton";
        public static string name = "Coin Mover";

        public Mover(Vector2 center, float width = 10, float height = 40, float rotation = 0, float static_friction = 0.1f, float bounciness = 0.6f) 
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            myType = ComponentType.lifter;
            SetTextureSpriteSheet("lifter", 8, 1, 0);
            UseSpriteSheet = true;
            SetTextureSpriteAnimationFrames(0, 0, 7, 0, 3, SpriteSheetAnimationMode.Play);
            UseSpriteSheetAnimation = true;
        }
        public override void UpdateAgainst(XNACS1Primitive obj = null)
        {
            if (obj != null)
            {
                // obj must be a Money, since any other primitive makes these casts throw.
                if (((Money)(obj)).amIControlled())
                {
                    if (((Money)(obj)).amIYourOwner(this))
                    {
                        // The step per call is Height/100, so the default height of 40 moves the
                        // coin 0.4 units each time.
                        obj.Center += NormalDirection * (Height / 100);
                        
                        //calculate how much it would have rotated
                        float rot = Height / 100 / ((Money)(obj)).Radius * 180 / (float)Math.PI;
                        ((Money)(obj)).RotateAngle -= rot;
                        
                        
                        Vector2 toObject = obj.Center - Center;
                        Vector2 normalDirection = NormalDirection;
                        
                        // Projecting onto the normal gives how far the coin has climbed past the
                        // lifter's center. With a height of 40, the coin is launched once it is
                        // beyond 25 units.
                        float distance = Vector2.Dot(toObject, normalDirection);
                        if (distance > Height / 2 + 5)
                        {   //shoot it

                            Vector2 front = FrontDirection;
                            normalDirection = NormalDirection;
                            float angle = MathHelper.Clamp(12.5f, 0, 90);
                            // The launch angle is 90 degrees plus a random spread of up to 12.5
                            // degrees either side, giving 77.5 to 102.5 degrees measured from the
                            // front direction.
                            angle = 90 + XNACS1Base.RandomFloat(-angle, angle);
                            angle = angle * (float)Math.PI / 180;
                            float cosA = (float)Math.Cos(angle);
                            float sinA = Math.Abs((float)Math.Sin(angle));
                            Vector2 finalForce = cosA * front + sinA * normalDirection;
                            // In that range sin is at least about 0.976, so the launch is mostly
                            // along the normal. With a spread of 0, the velocity is exactly twice
                            // the normal.
                            obj.Velocity = 2f * finalForce;
                            ((Money)(obj)).GetMoving();
                        }
                    }
                }
                else
                {
                    Vector2 toObject = (obj.Center - Center);
                    Vector2 front = FrontDirection;
                    float disFront = Vector2.Dot(toObject, front);
                    if (Math.Abs(disFront) < Width / 2)
                    {
                        Vector2 centerProjected = Center + disFront * front;
                        Vector2 toCenter = (obj.Center - centerProjected);
                        toCenter.Normalize();
                        // toCenter is the unit vector from the front axis out to the coin, so
                        // disUp is the coin's perpendicular distance from that axis.
                        float disUp = Vector2.Dot(toObject, toCenter);

                        if (Math.Abs(disUp) < Height / 2)
                        {
                            ((Money)(obj)).setNewOwner(this);   //claim it, if free
                        }
                    }
                }
            }
        }
    }
}
