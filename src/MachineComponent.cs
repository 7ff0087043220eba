/*
 * Abstract base for machine parts the player places and drags. A touch selects a part when it
 * lands within the part's height of its center, released clears that, and dragTo moves the part
 * only while FinalGame.allowMovement is true. Update branches on the selection state into
 * per-state update methods.
 */
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using Microsoft.Xna.Framework.Audio;



namespace _490final
{
    public abstract class MachineComponent : RectangleWithPhysics
    {
        const string kTex = "";

        /// <summary>
        /// Set by each subclass constructor and reported by myComponentType.
        /// </summary>
        protected ComponentType myType;
        private enum ComponentState
        {
            notSelected,
            selected
        }
        private ComponentState currentState;

        public MachineComponent(Vector2 center, float width, float height, float rotation = 0, float static_friction = 0.0f, float bounciness = 0.0f)
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            currentState = ComponentState.notSelected;
            Texture = kTex;
        }

        /// <summary>
        /// Declared virtual rather than override, so it hides RectangleWithPhysics.Update: a call
        /// through a RectangleWithPhysics reference runs the base version, while Cannon's override
        /// replaces this one.
        /// </summary>
        public virtual void Update()
        {
            switch (currentState)
            {
                case ComponentState.notSelected:
                    updateNotSelected();
                    break;
                case ComponentState.selected:
                    updateSelected();
                    break;
            }
        }

        private void updateNotSelected()
        {

        }

        private void updateSelected()
        {

        }

        /// <summary>
        /// Uses a circular hit area whose radius is the part's Height: for a ramp 10 high, a touch
        /// up to 10 units from the center selects it and sets the selected state.
        /// </summary>
        public bool selected(Vector2 touchLocation)
        {
            float touchDistance = Vector2.Distance(this.Center, touchLocation);

            if (touchDistance <= this.Height)
            {
                currentState = ComponentState.selected;
                return true;
            }
            return false;
        }

        public void released()
        {
            currentState = ComponentState.notSelected;
        }

        public void dragTo(Vector2 touchLocation)
        {
            if (FinalGame.allowMovement)
            {
                // Moves the center directly with no collision checks and raises the part to the
                // top of the draw set so it draws above others.
                Center = touchLocation;
                TopOfAutoDrawSet();
            }
        }
        public ComponentType myComponentType()
        {
            return this.myType;
        }
    }
}
