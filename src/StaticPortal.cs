using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using XNACS1Lib;

namespace _490final
{
    /// <summary>
    /// Type of env object, it intercepts interactions and
    /// teleports money from one point to another.
    /// </summary>
    class StaticPortal : EnvironmentObject
    {
        // Locations of entrance and exit
        protected Vector2 entrancePoint;
        protected Vector2 exitPoint;

        // If true, remains moving the direction it was entering
        // if false, the user defines via VelDirection
        protected bool maintainVelocityDirection;

        /// <summary>
        /// Constructor for the static portal.
        /// </summary>
        /// <param name="entrance">The entrance point of the portal</param>
        /// <param name="exit">The exit point of the portal</param>
        /// <param name="width">Width of the main object.</param>
        /// <param name="height">Height of the main object.</param>
        /// <param name="keepDirection">Option to maintain direction or not</param>
        public StaticPortal(Vector2 entrance, Vector2 exit, float width, float height, bool keepDirection = true, 
            Vector2 newVelocityDirection = new Vector2() ) :
            base(entrance, width, height)
        {

            entrancePoint = entrance;
            exitPoint = exit;

            maintainVelocityDirection = keepDirection;
            VelocityDirection = newVelocityDirection;

            // The portal itself never moves.
            ShouldTravel = false;

            Color = Color.White;
        }


        /// <summary>
        /// Overridden update for a 'static' portal. Examines an object being collided
        /// with and determines what actions need to be done based on the type.
        /// </summary>
        /// <param name="obj">Primitive object colliding with this.</param>
        public override void UpdateAgainst(XNACS1Primitive obj = null)
        {
            // Objects no longer drawn are skipped. Any other colliding primitive is cast to Money,
            // so a non-Money object would throw.
            if (obj != null && obj.IsInAutoDrawSet() && Collided(obj))
            {
                // Cast the object to money and transport it.
                transportObject((Money)obj);
            }
        }


        /// <summary>
        /// Transports the given Money item to the exitPoint
        /// </summary>
        /// <param name="someCoin">Object to be transported.</param>
        public void transportObject(Money someCoin)
        {
            // Move the money to the exit
            someCoin.Center = exitPoint;

            // Only the direction is replaced; how the coin's speed behaves depends on Money.
            if (!maintainVelocityDirection)
            {
                someCoin.VelocityDirection = VelocityDirection;
            }

            // Recall ShouldTravel() affects application of CollectMovements to CenterRef
            someCoin.ShouldTravel = true;
            someCoin.TopOfAutoDrawSet();
        }
    }
}
