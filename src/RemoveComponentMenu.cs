/*
 * Shows a full-screen menu over one chosen machine component, letting the player remove it, rotate
 * it or return to the game. Show blocks player movement through FinalGame.allowMovement and saves
 * the component's centre before moving it to the middle of the visible world. It then lays out the
 * background and four buttons relative to the current WorldMin and adds them to the auto draw set.
 * HandleSingleTap maps a tap to a TapResult for the caller to act on. Hide undoes Show, so Show
 * must run before Hide.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using XNACS1Lib;

namespace _490final
{
    class RemoveComponentMenu
    {
        /// <summary>
        /// Menu that allows users to remove systems and/or
        /// change their rotation to something they're more
        /// comfortable with
        /// </summary>
        /// 

        XNACS1Rectangle background;
        XNACS1Rectangle remove;
        XNACS1Rectangle cancel;
        XNACS1Rectangle spinLeft, spinRight;

        /// <summary>
        /// Each Show clears these to false; the four accessors below report them.
        /// </summary>
        bool cancelButtonState;
        bool removeButtonState;
        bool spinLeftButtonState;
        bool spinRightButtonState;

        /// <summary>
        /// The component being edited, and where it stood before Show moved it to the screen
        /// centre; Hide writes the saved centre back.
        /// </summary>
        MachineComponent component;
        Vector2 previousComponentCenter;

        public RemoveComponentMenu()
        {
            // General for sizing and such
            float worldWidth = XNACS1Base.World.WorldDimension.X;
            float worldHeight = XNACS1Base.World.WorldDimension.Y;
            // Positions here leave out WorldMin. Show recomputes every centre and size, so this
            // layout only holds until the first Show.
            Vector2 centerOfWorld = XNACS1Base.World.WorldDimension / 2;

            Vector2 centerRemove = centerOfWorld + new Vector2(0.0f, worldHeight * 0.1f);
            Vector2 centerCancel = centerOfWorld - new Vector2(0.0f, worldHeight * 0.1f);
            Vector2 centerSpinLeft = centerOfWorld - new Vector2(worldWidth * 0.1f, 0.0f);
            Vector2 centerSpinRight = centerOfWorld + new Vector2(worldWidth * 0.1f, 0.0f);

            // Background
            background = new XNACS1Rectangle(centerOfWorld, worldWidth, worldHeight);
            background.Visible = false;
            background.Color = Color.Black;

            // Button for remove
            remove = new XNACS1Rectangle(centerRemove, worldWidth * 0.8f, worldHeight * 0.1f);
            remove.Visible = false;
            remove.Color = Color.White;
            remove.Label = "Remove";

            // Button for cancel
            cancel = new XNACS1Rectangle(centerCancel, worldWidth * 0.8f, worldHeight * 0.1f);
            cancel.Visible = false;
            cancel.Color = Color.White;
            cancel.Label = "Return to Game";

            // Right and left spin
            spinLeft = new XNACS1Rectangle(centerSpinLeft, worldHeight * 0.1f, worldHeight * 0.1f, "rotateLeft");
            spinLeft.Visible = false;

            spinRight = new XNACS1Rectangle(centerSpinRight, worldHeight * 0.1f, worldHeight * 0.1f, "rotateRight");
            spinRight.Visible = false;
        }

        /// <summary>
        /// The tap location must be in world coordinates, because it is compared directly with
        /// button centres and sizes. Checks run remove, cancel, spin left, spin right, so where two
        /// rectangles share an edge the earlier check wins. A tap on no button yields
        /// tappedNothing.
        /// </summary>
        public TapResult HandleSingleTap ( Vector2 tapLocation )
        {
            if ( TouchedRemoveButton( tapLocation ) )
            {
                return TapResult.removeComponent;
            }

            if ( TouchedCancelButton( tapLocation ) )
            {
                return TapResult.closedMenu;
            }

            if ( TouchedButton ( tapLocation, spinLeft ) )
            {
                return TapResult.spinLeft;
            }
            if ( TouchedButton ( tapLocation, spinRight ) )
            {
                return TapResult.spinRight;
            }

            return TapResult.tappedNothing;

        }

        public bool CancelButtonState()
        {
            return cancelButtonState;
        }

        public bool RemoveButtonState()
        {
            return removeButtonState;
        }

        public bool SpinLeftButtonState()
        {
            return spinLeftButtonState;
        }

        public bool SpinRightButtonState()
        {
            return spinRightButtonState;
        }

        /// <summary>
        /// A tap on an edge counts as inside.
        /// </summary>
        public bool TouchedRemoveButton( Vector2 touchLocation )
        {
            // Coordinates of touch location
            float touchY = touchLocation.Y;
            float touchX = touchLocation.X;

            // Boundaries of button
            float upperBoundary = remove.CenterY + (remove.Height / 2);
            float lowerBoundary = remove.CenterY - (remove.Height / 2);
            float leftBoundary = remove.CenterX - (remove.Width / 2);
            float rightBoundary = remove.CenterX + (remove.Width / 2);

            // If outside boundaries, stop
            if ( touchY > upperBoundary || touchY < lowerBoundary || touchX < leftBoundary || touchX > rightBoundary )
            {
                return false;
            }

            // Green marks the tap. The colour stays until the next Show resets it to white, since
            // Hide leaves colours alone.
            remove.Color = Color.Green;
            return true;

        }

        public bool TouchedCancelButton(Vector2 touchLocation)
        {
            // Coordinates of touch location
            float touchY = touchLocation.Y;
            float touchX = touchLocation.X;

            // Boundaries of button
            float upperBoundary = cancel.CenterY + (cancel.Height / 2);
            float lowerBoundary = cancel.CenterY - (cancel.Height / 2);
            float leftBoundary = cancel.CenterX - (cancel.Width / 2);
            float rightBoundary = cancel.CenterX + (cancel.Width / 2);

            // If outside boundaries, stop
            if (touchY > upperBoundary || touchY < lowerBoundary || touchX < leftBoundary || touchX > rightBoundary)
            {
                return false;
            }

            // Same highlight as the remove button, also reset by Show.
            cancel.Color = Color.Green;
            return true;

        }

        /// <summary>
        /// Same bounds test as the remove and cancel checks, but it leaves the button colour
        /// unchanged.
        /// </summary>
        public bool TouchedButton ( Vector2 touchLocation, XNACS1Rectangle button )
        {
            // Coordinates of touch location
            float touchY = touchLocation.Y;
            float touchX = touchLocation.X;

            // Boundaries of button
            float upperBoundary = button.CenterY + ( button.Height / 2 );
            float lowerBoundary = button.CenterY - ( button.Height / 2 );
            float leftBoundary = button.CenterX - ( button.Width / 2 );
            float rightBoundary = button.CenterX + ( button.Width / 2 );

            // If outside boundaries, stop
            if ( touchY > upperBoundary || touchY < lowerBoundary || touchX < leftBoundary || touchX > rightBoundary )
            {
                return false;
            }

            return true;

        }

        public void Hide()
        {
            // Lets the player move again, reversing Show.
            FinalGame.allowMovement = true;
            // Puts the component back where it was before Show centred it, which needs the
            // component saved by Show.
            component.Center = previousComponentCenter;
            background.Visible = remove.Visible = cancel.Visible = spinLeft.Visible = spinRight.Visible = false;

            // Only the menu pieces leave the draw set; the component itself stays in it.
            background.RemoveFromAutoDrawSet();
            remove.RemoveFromAutoDrawSet();
            cancel.RemoveFromAutoDrawSet();
            spinLeft.RemoveFromAutoDrawSet();
            spinRight.RemoveFromAutoDrawSet(); 
        }

        public void Show( MachineComponent current )
        {
            // Blocks player movement while the menu is open; Hide restores it.
            FinalGame.allowMovement = false;

            // General for sizing and such
            float worldWidth = XNACS1Base.World.WorldDimension.X;
            float worldHeight = XNACS1Base.World.WorldDimension.Y;
            // Curent world center
            Vector2 centerOfWorld = XNACS1Base.World.WorldDimension / 2 + XNACS1Base.World.WorldMin;

            // Position of background
            background.Center = centerOfWorld;
            background.Width = worldWidth;
            background.Height = worldHeight;

            component = current;
            
            // The old centre must be saved before the component moves, since Hide needs it to
            // restore the position.
            previousComponentCenter = current.Center;
            current.Center = centerOfWorld;
            
            /*      L A Y O U T      */

            // Two buttons and two spin indicators
            float buttonX = 0.0f;
            float buttonY = 0.0f;

            // Remove and cancel share the horizontal centre, at 80% and 20% of the height. In the
            // example world, remove sits at (60, 48) and is 80 by 6.
            buttonX = XNACS1Base.World.WorldMin.X + worldWidth * 0.5f;
            buttonY = XNACS1Base.World.WorldMin.Y + worldHeight * 0.8f;
            Vector2 buttonLocation = new Vector2(buttonX, buttonY);

            remove.Center = buttonLocation;
            remove.Width = background.Width*0.8f;
            remove.Height = background.Height * 0.1f;

            buttonY = XNACS1Base.World.WorldMin.Y + worldHeight * 0.2f;
            buttonLocation = new Vector2(buttonX, buttonY);

            cancel.Center = buttonLocation;
            cancel.Width = background.Width * 0.8f;
            cancel.Height = background.Height * 0.1f;

            // Both spin buttons sit at half height, one at 10% and one at 90% of the width. In the
            // example, spinLeft is at (20, 30) and 20 by 12, spanning x 10 to 30.
            buttonY = XNACS1Base.World.WorldMin.Y + worldHeight * 0.5f;

            buttonX = XNACS1Base.World.WorldMin.X + worldWidth * 0.1f;
            buttonLocation = new Vector2(buttonX, buttonY);

            spinLeft.Center = buttonLocation;
            spinLeft.Width = background.Width * 0.2f;
            spinLeft.Height = background.Height * 0.2f;

            buttonX = XNACS1Base.World.WorldMin.X + worldWidth * 0.9f;
            buttonLocation = new Vector2(buttonX, buttonY);

            spinRight.Center = buttonLocation;
            spinRight.Width = background.Width * 0.2f;
            spinRight.Height = background.Height * 0.2f;

            // Reset touch states
            cancelButtonState = false;
            cancel.Color = Color.White;

            removeButtonState = false;
            remove.Color = Color.White;

            spinLeftButtonState = false;
            spinLeft.Color = Color.White;

            spinRightButtonState = false;
            spinRight.Color = Color.White;

            // Add to AutoDrawSet once positioned
            background.Visible = remove.Visible = cancel.Visible = spinLeft.Visible = spinRight.Visible = true;

            background.AddToAutoDrawSet();
            remove.AddToAutoDrawSet();
            cancel.AddToAutoDrawSet();
            spinLeft.AddToAutoDrawSet();
            spinRight.AddToAutoDrawSet();

            // Raising the background first and the component last keeps the component above the
            // buttons and the buttons above the background.
            background.TopOfAutoDrawSet();
            remove.TopOfAutoDrawSet();
            cancel.TopOfAutoDrawSet();
            spinLeft.TopOfAutoDrawSet();
            spinRight.TopOfAutoDrawSet();
            current.TopOfAutoDrawSet();
        }

    }
}
