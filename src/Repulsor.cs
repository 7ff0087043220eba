using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace _490final
{
    /// <summary>
    /// Component that launches circles it collides with to the left or
    /// to the right by adding some force in its normal direction
    /// </summary>
    class Repulsor : MachineComponent
    {
        /// <summary>
        /// Constructor that sets type and repelling strength of component
        /// </summary>
        /// <param name="center">The center of the object</param>
        /// <param name="width">The width in world coordinates</param>
        /// <param name="height">The height in world coordinates</param>
        /// <param name="accel">The force added in the object's normal
        /// direction</param>
        /// 
        float pushForce;
        /// <summary>
        /// Circles whose centres lie farther than this from the repulsor's centre are left alone.
        /// </summary>
        float radius;
        public Repulsor(Vector2 center, float width=1f, float height=1f, float aoeRadius=5f, float accel=4f ) :
            base(center, width, height)
        {
            myType = ComponentType.repulsor;
            radius = aoeRadius;
            pushForce = accel;
        }

        /// <summary>
        /// If the given primitive is a circle, redirect it via Repel
        /// </summary>
        /// <param name="obj">A primitive, presumably a circle</param>
        protected override void Clip(XNACS1Primitive obj)
        {
            // The distance is measured centre to centre. The size of the circle is ignored.
            float distance = (obj.Center - Center).Length();
            if (obj is XNACS1Circle && distance <= radius)
            {
                Repel((XNACS1Circle)obj);
            }
        }

        /// <summary>
        /// Alters the velocity of the circle by pushing away from
        /// the repulsor's center point, giving it a larger velocity
        /// in its normal direction
        /// </summary>
        /// <param name="circle">The circle to process</param>
        private void Repel(XNACS1Circle circle)
        {
            // We differentiate velocity in the repulsor's right and normal
            // directions
            Vector2 rightDir = FrontDirection;
            Vector2 normalDir = NormalDirection;
            Vector2 distance = circle.Center - Center;

            // compute the current velocities of the circle
            float vRight = Vector2.Dot(circle.Velocity, rightDir);
            float vNormal = Vector2.Dot(circle.Velocity, normalDir);

            // Find the scaling factors
            // A circle centred on an axis gets no push along that axis.
            float offsetRight = Vector2.Dot(distance, rightDir);
            float offsetNormal = Vector2.Dot(distance, normalDir);
            float scaleRight = offsetRight == 0 ? 0 : 1 / offsetRight;
            float scaleNormal = offsetNormal == 0 ? 0 : 1 / offsetNormal;

            // Update the velocities to greater speed
            vRight += pushForce * scaleRight;
            vNormal += pushForce * scaleNormal;

            // Combine velocities
            circle.Velocity = vRight * rightDir + vNormal * normalDir;
        }
    }
}
