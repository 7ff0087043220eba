using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using XNACS1Lib;

namespace _490final
{
    /// <summary>
    /// Pushes coins that lie inside a cone in front of it along the direction it faces.
    /// </summary>
    class Fan : MachineComponent
    {
        /// <summary>
        /// For storing images of the fan
        /// </summary>
        public static string menuImage = "fanButton";
        /// <summary>
        /// For storing the names of the image and of the fan
        /// </summary>
        public static string name = "Fan";
        /// <summary>
        /// For sweeping range used to detect an influenced ball
        /// </summary>
        protected const double kTheta = Math.PI/3;
        /// <summary>
        /// The magnitude of the effect of the wind coming out of the fan
        /// </summary>
        protected const float kWindForce = 4.2f;

        /// <summary>
        /// Shows the area in front of the fan that the wind reaches
        /// </summary>
        private XNACS1Rectangle areaOfEffect;

        /// <summary>
        /// If a center isn't given, then the placement is set to the top right corner of the screen.
        /// </summary>
        /// <param name="center"></param>
        /// <param name="width"></param>
        public Fan(Vector2 center, float width = 20.0f, float height = 20.0f, float rotation = 0.0f,
                float static_friction = 0.1f, float bounciness = 0.6f)    
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            myType = ComponentType.fan;

            base.SetTextureSpriteSheet("fan", 1, 2, 0);
            base.UseSpriteSheet = true;
            base.SetTextureSpriteAnimationFrames(0, 0, 0, 1, 5);
            UseSpriteSheetAnimation = true;

            

            areaOfEffect = new XNACS1Rectangle(Center, 50.0f, 40.0f, "fanArea");
        }

        /// <summary>
        /// Removes the wind area together with the fan. Once this runs, areaOfEffect is null and
        /// Update must not be called again.
        /// </summary>
        public override void RemoveFromAutoDrawSet()
        {
            areaOfEffect.RemoveFromAutoDrawSet();
            areaOfEffect = null;
            base.RemoveFromAutoDrawSet();
        }

        public override void Update()
        {
            //some trig calculations here


            // Convert this angle to radians (3.14/180)*angle in degrees
            double angleInRadians = Math.PI * RotateAngle / 180;
            // Puts the wind area just in front of the fan, with its near edge 3 units into the fan
            // body.
            float distanceFromFan = Width / 2 + areaOfEffect.Width / 2 - 3;
            float x_length = (float)Math.Cos(angleInRadians);
            float y_length = (float)Math.Sin(angleInRadians);

            Vector2 areaOfEffectOffSet = new Vector2(x_length * distanceFromFan, y_length * distanceFromFan);
            areaOfEffect.RotateAngle = RotateAngle;
            areaOfEffect.Center = Center + areaOfEffectOffSet;

        }

        public override void UpdateAgainst(XNACS1Primitive obj = null)
        {
            // Only circles that are being drawn are blown. This leaves out hidden or dead coins.
            if (obj != null && obj.IsInAutoDrawSet())
            {
                if (obj is XNACS1Circle)
                    Blow((XNACS1Circle)obj);
            }
        }



        protected void Blow(XNACS1Circle ball)
        {
            //Find the vector that represents the direction the fan blows
            Vector2 vectorForSweepingBall = FrontDirection;


            // Find the vector from fan to ball 
            Vector2 vectorFromFanToBall = ball.Center - Center;
            // Coins past the far edge of the drawn wind area (57 units from the centre of a 20-wide
            // fan), or not ahead of it, are left alone.
            float lengthOfSpanForSweep = Width / 2 + areaOfEffect.Width - 3;
            if (vectorFromFanToBall.Length() < lengthOfSpanForSweep) // balls outside of this will not be affected
            {
                // Project the vector fromFanToBall onto the direction the fan blows
                float distanceFromFanToTheBall = Vector2.Dot(vectorFromFanToBall, vectorForSweepingBall);
                if (distanceFromFanToTheBall > 0 && distanceFromFanToTheBall < lengthOfSpanForSweep) //  has to be in front to be affected
                {
                    
                    // To detect whether the vector fromFanToBall is inside the cone of the fan


                    //Find the vector that represents the normal to the direction the fan blows
                    Vector2 vectorToTurnTheBall = NormalDirection;

                    // Find the magnitude of the distance on the to the x-axis the center of the Ball is
                    float distanceAwayFromCenterFan = Vector2.Dot(vectorFromFanToBall, vectorToTurnTheBall);

                    float ballSpeedAlongFan = Vector2.Dot(ball.Velocity, vectorForSweepingBall);
                    float ballSpeedAcrossFan = Vector2.Dot(ball.Velocity, vectorToTurnTheBall);
                    float sineOfTheta = (float)Math.Sin(kTheta);

                    float windMagnitude;
                    if (Math.Abs(distanceAwayFromCenterFan) <= Math.Abs(distanceFromFanToTheBall * sineOfTheta))
                    {
                        // then the ball is inside of the cone
                        windMagnitude = (1 / vectorFromFanToBall.Length()); // c/d distance fro mthe center, the furher away it is the less effected
                        // The push falls off as 1/distance. For example, a coin 10 units away
                        // gains 4.2 × 0.1 = 0.42 in the forward direction on each call.
                        ballSpeedAlongFan += kWindForce * windMagnitude;
                        // Rebuilds the velocity with the sideways part unchanged, so only the
                        // forward speed changes.
                        ball.Velocity = ballSpeedAlongFan * vectorForSweepingBall + ballSpeedAcrossFan * vectorToTurnTheBall;

                    }

                }
            }
        }


    }
}
