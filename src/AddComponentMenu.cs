using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;


namespace _490final
{
    /// <summary>
    /// Opens when the player chooses to add more components to the level.
    /// </summary>
    class AddComponentMenu
    {
        /// <summary>
        /// Level is expected to give a name, texture and count for indices 0 to 5. Index 5 is
        /// handled separately in Show.
        /// </summary>
        private const int NUM_BUTTONS = 6;

        XNACS1Rectangle background;

        Level currentLevel;

        menuButton[] menuButtons = new menuButton[NUM_BUTTONS];
        bool[] buttonTouchState = new bool[NUM_BUTTONS];

        /// <summary>
        /// Sets all the other public methods and members up
        /// via images and properties.
        /// </summary>
        public AddComponentMenu()
        {
            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                buttonTouchState[i] = false;
            }

            // Textures and localization for sizing and such.

            float worldWidth = XNACS1Base.World.WorldDimension.X;
            float worldHeight = XNACS1Base.World.WorldDimension.Y;


            Vector2 centerOfWorld = XNACS1Base.World.WorldDimension / 2;

            // Layout

            background = new XNACS1Rectangle(centerOfWorld, worldWidth * 0.8f, worldHeight * 0.8f);
            background.Visible = false;
            background.Color = Color.Black;

            // Iterate through all six buttons. No limit to how many we can handle.
            // Though we don't have enough textures for more than six how long it takes
            // to load.
            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                // Layout for first three buttons
                float x = 0.0f;
                float y = 0.0f;
                
                // Grid of three columns and two rows around the origin. Show replaces it with two
                // columns and three rows.
                int j = i % 3;
                x = j * ( background.Width * 0.3f ) - ( background.Width * 0.3f );



                if (i < 3)
                {
                    y = background.Height * 0.225f;
                }
                else
                {
                    y = background.Height * -0.225f;
                }


                // Store the button.
                
                Vector2 buttonLocation = centerOfWorld + new Vector2(x, y );

                // This is sloppy since I define buttonDimension and menuWorldDim
                // but right now that's all right.
                menuButtons[i] = new menuButton ( buttonLocation, background.Width * 0.2f, background.Height * 0.35f );
                menuButtons[i].Visible = false;
            }
            
        }


        /// <summary>
        /// This method sets what buttons show up with this menu based on what
        /// components the user has specified in his level.
        /// </summary>
        /// <param name="newLevel">Current level the user is playing.</param>
        public void SetAvailableComponents(ref Level newLevel)
        {
            // Kept for later count, creation and increment calls, which need this to have run
            // first or they dereference null.
            currentLevel = newLevel;

            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                menuButtons[i].setName(currentLevel.returnButtonName(i));
                menuButtons[i].Texture = newLevel.returnButtonTexture(i);
            }
        }

        /// <summary>
        /// Hides both the background and all the buttons for adding components.
        /// </summary>
        public void Hide()
        {
            FinalGame.allowMovement = true;

            background.Visible = false;
            background.RemoveFromAutoDrawSet();

            foreach (menuButton addComponentButton in menuButtons) {
                addComponentButton.hideSelf();
            }
        }

        /// <summary>
        /// Retrieves all active buttons as indicated in current level
        /// draws them. Utilizes center and dimensions to aid from
        /// the need to recalculate for different devices.
        /// </summary>
        public void Show()
        {
            FinalGame.allowMovement = false;

            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                buttonTouchState[i] = false;
            }


            // Textures and localization for sizing and such.

            float worldWidth = XNACS1Base.World.WorldDimension.X;
            float worldHeight = XNACS1Base.World.WorldDimension.Y;

            // Curent world center
            Vector2 centerOfWorld = XNACS1Base.World.WorldDimension / 2 + XNACS1Base.World.WorldMin;

            // Position of background
            background.Center = centerOfWorld;
            background.Width = worldWidth;
            background.Height = worldHeight;

            // Layout



            // Iterate through all six buttons. No limit to how many we can handle.
            // Though we don't have enough textures for more than six how long it takes
            // to load.
            for (int i = 0; i < NUM_BUTTONS; i++)
            {
                // Layout for first three buttons
                float x = 0.0f;
                float y = 0.0f;

                int j = i % 2;
                // Two columns at 25% and 75% of the width, with rows at 80%, 50% and 20% of the
                // height. For example, i=3 gives j=1, so the button sits at 75% width and 50%
                // height.
                x = XNACS1Base.World.WorldMin.X + ( worldWidth * 0.25f ) + ( worldWidth * 0.5f  ) * j;

                if (i < 2)
                {
                    y = XNACS1Base.World.WorldMin.Y + worldHeight * 0.8f;
                }
                else if ( i < 4 )
                {
                    y = XNACS1Base.World.WorldMin.Y + worldHeight * 0.5f;
                }
                else
                {
                    y = XNACS1Base.World.WorldMin.Y + worldHeight * 0.2f;
                }


                // Store the button.

                Vector2 buttonLocation = new Vector2(x, y);

                // This is sloppy since I define buttonDimension and menuWorldDim
                // but right now that's all right.
                menuButtons[i].setCenterAndDimensions(buttonLocation, background.Width * 0.35f, background.Height * 0.2f);
            }

            background.Visible = true;
            background.AddToAutoDrawSet();
            background.TopOfAutoDrawSet();

            // Set available buttons based on current level
            for (int i = 0; i < menuButtons.Length - 1; i++) {
                menuButtons[i].setCount(currentLevel.returnComponentCount(i));
                menuButtons[i].showSelf();
            }
            // Special one for the sixth button.
            menuButtons[5].Visible = true;
            menuButtons[5].AddToAutoDrawSet();
            menuButtons[5].TopOfAutoDrawSet();

        }


        /// <summary>
        /// Handler for a SingleTap event as invoked by the screen manager.
        /// </summary>
        /// <param name="touchLocation">Location of the tap.</param>
        /// <returns>The result of the touchLocation specified by what
        /// was touched. Usually only tappedNothing or addComponent.</returns>
        public TapResult handleSingleTap ( Vector2 touchLocation )
        {
            // Every button is checked, so each one's touch state is refreshed even after a hit.
            TapResult componentSelectedResults = TapResult.tappedNothing;

            // Iterate through all buttons
            for ( int i = 0; i < NUM_BUTTONS; i++ )
            {
                if ( TouchedButton ( touchLocation, i ) )
                {
                    componentSelectedResults = TapResult.addComponent;
                }
            }

            return componentSelectedResults;
        }

        /// <summary>
        /// Helper method for determining if tap is bound to a button.
        /// </summary>
        /// <param name="touchLocation">Tap location of given SingleTap event.</param>
        /// <param name="buttonIndex">Button index to check.</param>
        /// <returns></returns>
        private bool TouchedButton( Vector2 touchLocation, int buttonIndex )
        {
            // Our checks assume top to bottom, left to right
            float touchY = touchLocation.Y;
            float touchX = touchLocation.X;

            // Boundaries of the button.
            float upperBoundary = menuButtons[buttonIndex].CenterY + menuButtons[buttonIndex].Height / 2;
            float lowerBoundary = menuButtons[buttonIndex].CenterY - menuButtons[buttonIndex].Height / 2;
            float leftBoundary = menuButtons[buttonIndex].CenterX - menuButtons[buttonIndex].Width / 2;
            float rightBoundary = menuButtons[buttonIndex].CenterX + menuButtons[buttonIndex].Width / 2;

            // If we didn't touch in bounds, we shouldn't add this now TAP
            if  ( (touchY > upperBoundary) || (touchY < lowerBoundary) || ( touchX < leftBoundary ) || ( touchX > rightBoundary ) ) {
                buttonTouchState[buttonIndex] = false;
                return false;
            }

            menuButtons[buttonIndex].Color = Color.Green;
            buttonTouchState[buttonIndex] = true;

            return true;

        }


        /// <summary>
        /// Used by the MainGame to determine what component to add next
        /// based on what was specified by TouchedButton()
        /// </summary>
        /// <returns>A MachineComponent of type associated with touchState[]</returns>
        public MachineComponent getNewComponent()
        {
            // Takes the highest index that was touched. If none was touched, -1 is passed to the
            // level.
            int index = -1;
            for (int i = 0; i < NUM_BUTTONS; i++) {
                if (buttonTouchState[i]) {
                    index = i;
                }
            }

            if ( currentLevel != null ) {
                 return currentLevel.getNewComponent(index);
            }
            
            return null;
        }

        public void ComponentRemovedFromStage(ComponentType type)
        { 
            // this is the Add component Menu, which has access to the Level
            currentLevel.incrementComponentCount(type);
        }


    }
}
