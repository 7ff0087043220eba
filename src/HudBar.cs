/*
 * Lays out a strip of five equal-width rectangles across the top of the world: a components
 * button, a coins-left readout, a go/stop button, a timer and a zoom button. It also routes taps
 * either to these buttons or to an open add or remove menu. A tap arrives in screen pixels and
 * screenToWorld turns it into world coordinates; then currentState decides which handler sees it.
 * Update runs once per tick: it advances the shared tick counter, refits the strip to the current
 * world bounds, refreshes the coin and timer labels and lifts the rectangles above other drawn
 * objects. screenToWorld reads the screen size from static fields that only the constructor sets.
 */
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace _490final
{
    class HudBar
    {
        /// <summary>
        /// Decides who owns a tap. noMenu sends taps to the HUD buttons, and each of the other two
        /// values sends them to the matching menu object.
        /// </summary>
        public enum InGameMenuState { addComponentMenu, removeComponentMenu, noMenu };

        /// <summary>
        /// The fraction of the world height the strip takes. With a world 120 units high, the bar
        /// is 12 units tall and centred 6 units below the top edge.
        /// </summary>
        public const float hudSize = 0.1f;

        /* current state of the hud will change what buttons will do */
        private InGameMenuState currentState;

        /* apart of the hud is able to reveal the removeComponent menu */
        private RemoveComponentMenu removeMenu;

        /* another part of the hud will be able to reveal the addComponent menu */
        private AddComponentMenu addMenu;

        /* need variables to get the width and height of the screen */
        private static float _screenHeight;
        private static float _screenWidth;

        /* hud will always have a background even if invisible */
        private XNACS1Rectangle hudBackground;

        /* Components Button is used to reveal the add component menu */
        private XNACS1Rectangle componentsButton;

        /* used to display the amount of coins left to place */
        private XNACS1Rectangle coinsRemaining;

        /* Toggles the current level starting and stopping */
        private XNACS1Rectangle goStopButton;

        /* Displays a timer */
        private XNACS1Rectangle timer;
        /// <summary>
        /// Static, so the count is shared by every HudBar and lasts until a constructor or
        /// SetAvailableComponents zeroes it; SecondsInLevel reads it without an instance.
        /// </summary>
        private static int ticksInLevel = 0;

        /* Adjusts the camera level zooms in or out */
        private XNACS1Rectangle zoomButton;

        public InGameMenuState State { get { return currentState; } }
        public float HudHeight { get { return hudBackground.Height; } }

        /// <summary>
        /// Integer division drops partial seconds: at 60 ticks a second, 119 ticks reads as 1.
        /// </summary>
        public static int SecondsInLevel { get { return ticksInLevel / XNACS1Base.World.TicksInASecond; } }

        /// <summary>
        /// Each of the five rectangles is 20% of the bar width, so together they fill it exactly.
        /// Their centres fall at 10%, 30%, 50%, 70% and 90% of the width from the left edge.
        /// </summary>
        private float buttonSize = 0.2f;

        /// <summary>
        /// Stores the screen size for screenToWorld, resets the level clock and starts with no menu
        /// open. The rectangles are placed here once and then placed again on every Update.
        /// </summary>
        public HudBar(int screenWidth, int screenHeight)
        {
            _screenWidth = screenWidth;
            _screenHeight = screenHeight;
            ticksInLevel = 0;

            currentState = InGameMenuState.noMenu;


            removeMenu = new RemoveComponentMenu();
            addMenu = new AddComponentMenu();

            // Spans the full world width and is anchored to the top edge, with its centre half the
            // bar height below WorldMax.Y.
            hudBackground = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMin.X + XNACS1Base.World.WorldDimension.X / 2, 
                                                                    XNACS1Base.World.WorldMax.Y - XNACS1Base.World.WorldDimension.Y * hudSize / 2),
                                                                    XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y * hudSize);

            componentsButton = new XNACS1Rectangle(new Vector2(hudBackground.CenterX - hudBackground.Width / 2 + hudBackground.Width * buttonSize * .5f, 
                                                                        hudBackground.CenterY), hudBackground.Width * buttonSize, hudBackground.Height);
            componentsButton.Texture = "componentButton";

            // Three half-slots from the left edge puts this centre at 30% of the width, which is
            // the second slot.
            coinsRemaining = new XNACS1Rectangle(new Vector2(hudBackground.CenterX - hudBackground.Width / 2 + 3*(hudBackground.Width * buttonSize * .5f),
                                                                        hudBackground.CenterY), hudBackground.Width * buttonSize, hudBackground.Height);
            coinsRemaining.Label = "0000";

            goStopButton = new XNACS1Rectangle(new Vector2(hudBackground.CenterX, hudBackground.CenterY), 
                                                                        hudBackground.Width * buttonSize, hudBackground.Height);
            goStopButton.Texture = "goButton";
            goStopButton.Label = "GO";
            goStopButton.LabelColor = Color.White;

            // Mirrors the coins slot from the right edge, which lands this centre at 70% of the
            // width.
            timer = new XNACS1Rectangle(new Vector2(hudBackground.CenterX + hudBackground.Width / 2 - 3 * (hudBackground.Width * buttonSize * .5f),
                                                                        hudBackground.CenterY), hudBackground.Width * buttonSize, hudBackground.Height);
            timer.Label = "00:00";


            zoomButton = new XNACS1Rectangle(new Vector2(hudBackground.CenterX + hudBackground.Width / 2 - hudBackground.Width * buttonSize * .5f,
                                                                        hudBackground.CenterY), hudBackground.Width * buttonSize, hudBackground.Height);
            zoomButton.Label = "Zoom-In";
            zoomButton.LabelColor = Color.White;

            // The chained assignments give all six rectangles one fill colour and one label
            // colour.
            hudBackground.Color = componentsButton.Color = coinsRemaining.Color = goStopButton.Color = timer.Color = zoomButton.Color = Color.Black;
            hudBackground.LabelColor = componentsButton.LabelColor = coinsRemaining.LabelColor = goStopButton.LabelColor= timer.LabelColor = zoomButton.LabelColor = Color.White;
        }

        /// <summary>
        /// Puts the go button, the movement lock and the timer back to their start values for a new
        /// level.
        /// </summary>
        public void SetAvailableComponents(ref Level levelRef)
        {
            //stop the level
            FinalGame.allowMovement = true;
            // Resets the button to GO. singleTapNoMenuState reads this texture name to decide
            // which way to flip, so the next tap on the button turns it to STOP.
            goStopButton.Texture = "goButton";
            goStopButton.Label = "GO";
            goStopButton.LabelColor = Color.White;
            
            // zero the timer
            timer.Label = "00:00";
            // Zeroing the shared counter also zeroes SecondsInLevel.
            ticksInLevel = 0;

            // give the add menu the components to work with
            addMenu.SetAvailableComponents(ref levelRef);
        }

        /// <summary>
        /// Each call adds one tick, so the timer counts Update calls rather than wall time. It
        /// keeps counting whether the go/stop button shows GO or STOP.
        /// </summary>
        public void Update()
        {
            //update the timer
            ++ticksInLevel;
            // Worked example at 60 ticks a second: 4500 ticks gives totalSeconds 75, then minutes
            // 1 with 15 seconds left over, shown as 01:15.
            int totalSeconds = ticksInLevel / XNACS1Base.World.TicksInASecond;
            int minutes = totalSeconds / 60;
            totalSeconds %= 60;

            // Recomputed from the world bounds every tick, so the strip stays pinned to the top of
            // the current world area whenever those bounds change.
            hudBackground.Center = new Vector2(XNACS1Base.World.WorldMin.X + XNACS1Base.World.WorldDimension.X / 2,
                                                                    XNACS1Base.World.WorldMax.Y - XNACS1Base.World.WorldDimension.Y * hudSize / 2);
            hudBackground.Width = XNACS1Base.World.WorldDimension.X;
            hudBackground.Height = XNACS1Base.World.WorldDimension.Y * hudSize;


            // update components
            componentsButton.Center = new Vector2(hudBackground.CenterX - hudBackground.Width / 2 + hudBackground.Width * buttonSize * .5f,
                                                                        hudBackground.CenterY);
            componentsButton.Width = hudBackground.Width * buttonSize;
            componentsButton.Height = hudBackground.Height;

            coinsRemaining.Center = new Vector2(hudBackground.CenterX - hudBackground.Width / 2 + 3 * (hudBackground.Width * buttonSize * .5f),
                                                                        hudBackground.CenterY);
            coinsRemaining.Width = hudBackground.Width * buttonSize;
            coinsRemaining.Height = hudBackground.Height;
            // Shows the coins still to come, taken from Spawner's static counters. For example, 20
            // allowed with 7 launched shows 13.
            coinsRemaining.Label = (Spawner.Total_Spawns - Spawner.Coins_Used).ToString();

            goStopButton.Center = new Vector2(hudBackground.CenterX, hudBackground.CenterY);
            goStopButton.Width = hudBackground.Width * buttonSize;
            goStopButton.Height = hudBackground.Height;

            timer.Center = new Vector2(hudBackground.CenterX + hudBackground.Width / 2 - 3 * (hudBackground.Width * buttonSize * .5f),
                                                                        hudBackground.CenterY);
            timer.Width = hudBackground.Width * buttonSize;
            timer.Height = hudBackground.Height;
            // D2 pads each part to two digits; past 99 minutes the label simply grows wider.
            timer.Label = minutes.ToString("D2") + ":" + totalSeconds.ToString("D2");

            zoomButton.Center = new Vector2(hudBackground.CenterX + hudBackground.Width / 2 - hudBackground.Width * buttonSize * .5f,
                                                                        hudBackground.CenterY);
            zoomButton.Width = hudBackground.Width * buttonSize;
            zoomButton.Height = hudBackground.Height;

            // Display the components on top
            hudBackground.TopOfAutoDrawSet();
            componentsButton.TopOfAutoDrawSet();
            coinsRemaining.TopOfAutoDrawSet();
            goStopButton.TopOfAutoDrawSet();
            timer.TopOfAutoDrawSet();
            zoomButton.TopOfAutoDrawSet();
           
        }


        // doubleTap only warrant when the menu are visible
        public void handleDoubleTap(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {
            // The tap is converted to world coordinates first, because every rectangle and menu it
            // is compared against is in world space.
            tapLocation = screenToWorld(tapLocation);

            switch (currentState)
            {
                case InGameMenuState.noMenu:
                    dblTapNoMenuState(tapLocation, ref gameActorMgr);
                    return;
                case InGameMenuState.addComponentMenu:
                    dblTapAddComponentMenu(tapLocation);
                    return;
                case InGameMenuState.removeComponentMenu:
                    dblTapRemoveComponentMenu(tapLocation);
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles one tap given in screen pixels. The point is converted to world space, then the
        /// open menu decides the TapResult the caller receives; when no menu is open, the HUD
        /// buttons decide it.
        /// </summary>
        public TapResult HandleSingleTap(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {
            tapLocation = screenToWorld(tapLocation);

            switch (currentState)
            {
                case InGameMenuState.noMenu:
                    return singleTapNoMenuState(tapLocation, ref gameActorMgr);
                case InGameMenuState.addComponentMenu:
                    return singleTapAddComponentMenu(tapLocation, ref gameActorMgr);
                case InGameMenuState.removeComponentMenu:
                    return singleTapRemoveComponentMenu(tapLocation, ref gameActorMgr);
                default:
                    return TapResult.tappedNothing;
            }
        }

        /// <summary>
        /// A null component leaves the state untouched, so no menu opens and taps keep going to the
        /// HUD buttons.
        /// </summary>
        public void ShowRemoveComponentMenu(MachineComponent current)
        {
            if (current != null)
            {
                currentState = InGameMenuState.removeComponentMenu;
                removeMenu.Show(current);
            }
        }

        /// <summary>
        /// Hiding either menu returns the state to noMenu, which is what lets the HUD buttons
        /// receive taps again.
        /// </summary>
        private void hideRemoveComponentMenu()
        {
            currentState = InGameMenuState.noMenu;
            removeMenu.Hide();
        }

        /// <summary>
        /// Within this class it is reached only from singleTapNoMenuState, and only while
        /// FinalGame.allowMovement is true.
        /// </summary>
        private void showAddComponentMenu()
        {
            currentState = InGameMenuState.addComponentMenu;
            addMenu.Show();
        }

        private void hideAddComponentMenu()
        {
            currentState = InGameMenuState.noMenu;
            addMenu.Hide();
        }
        

        private void dblTapAddComponentMenu(Vector2 tapLocation)
        {
        }

        private void dblTapRemoveComponentMenu(Vector2 tapLocation)
        {

        }

        private TapResult dblTapNoMenuState(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {

            return TapResult.tappedNothing;
        }

        /// <summary>
        /// The add menu judges the tap. Only an addComponent result causes side effects here; any
        /// other result is returned unchanged and leaves the menu open.
        /// </summary>
        private TapResult singleTapAddComponentMenu(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {
            TapResult result = addMenu.handleSingleTap(tapLocation);

            if (result == TapResult.addComponent)
            {

                // Closing the menu first returns the state to noMenu, so the following taps reach
                // the HUD buttons instead of the add menu.
                hideAddComponentMenu();

                /* need to tell the gameActorMgr to start allowing us to add component to stage */
                MachineComponent newComponent = addMenu.getNewComponent();
                gameActorMgr.AddComponent(newComponent);

                /* need to hide the gui's and zoom in  no drag and no double tap*/
                FinalGame.zoomIn();
                // The label must match the view. The zoom button decides its next label by reading
                // this one, so a stale label would name the wrong action after the next toggle.
                zoomButton.Label = "Zoom-Out";
              
            }

            return result;
        }


        /// <summary>
        /// Unlike the add-menu handler, this one maps the menu's result. removeComponent, spinLeft
        /// and spinRight pass through; closedMenu and every other result become tappedNothing.
        /// </summary>
        private TapResult singleTapRemoveComponentMenu(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {
            TapResult result = removeMenu.HandleSingleTap(tapLocation);

            if (result == TapResult.removeComponent)
            {
                hideRemoveComponentMenu();

                // The type comes back from the actor manager's removal and is handed on to the add
                // menu.
                ComponentType componentType = gameActorMgr.RemoveCurrentComponent();

                addMenu.ComponentRemovedFromStage(componentType);

                return TapResult.removeComponent;
            }
            else if ( result == TapResult.closedMenu)
            {
                // The menu closes, but the caller gets tappedNothing rather than closedMenu.
                hideRemoveComponentMenu();
            }
            else if ( result == TapResult.spinLeft)
            {
                // Left turns by +45 degrees and right by -45. The menu stays open, so repeated
                // taps keep turning the same component.
                gameActorMgr.RotateCurrentComponent(45f);
                return result;
            }
            else if ( result == TapResult.spinRight)
            {
                gameActorMgr.RotateCurrentComponent(-45);
                return result;
            }

            return TapResult.tappedNothing;
        }


        /// <summary>
        /// Hit-tests three buttons in order: components, then zoom, then go/stop, and the first
        /// rectangle holding the tap wins. The coin and timer rectangles are display only, so a tap
        /// on them ends in tappedNothing.
        /// </summary>
        private TapResult singleTapNoMenuState(Vector2 tapLocation, ref ActorManager gameActorMgr)
        {
            //we know that we have tapped on a space that holds no items
            float tappedY = tapLocation.Y;
            float tappedX = tapLocation.X;

            /*check to see if we tapped the components button*/
            float componentsButtonTop = componentsButton.CenterY + componentsButton.Height / 2;
            float componentsButtonBottom = componentsButton.CenterY - componentsButton.Height / 2;
            float componentsButtonLeft = componentsButton.CenterX - componentsButton.Width / 2;
            float componentsButtonRight = componentsButton.CenterX + componentsButton.Width / 2;

            // The comparisons are negated so that the edges count as inside: a tap exactly on
            // componentsButtonTop still hits.
            if ( !(tappedY > componentsButtonTop) &&
                 !(tappedY < componentsButtonBottom) &&
                 !(tappedX < componentsButtonLeft) &&
                 !(tappedX > componentsButtonRight) )
            {
                // While movement is locked the menu does not open, yet addComponent is still
                // returned, so the caller sees the button as hit.
                if (FinalGame.allowMovement)
                {
                    showAddComponentMenu();
                }
                
                return TapResult.addComponent;
            }            

            float zoomButtonTop = zoomButton.CenterY + zoomButton.Height / 2;
            float zoomButtonBottom = zoomButton.CenterY - zoomButton.Height / 2;
            float zoomButtonLeft = zoomButton.CenterX - zoomButton.Width / 2;
            float zoomButtonRight = zoomButton.CenterX + zoomButton.Width / 2;

            // The allowMovement check is part of this hit test. When movement is locked, a tap
            // here falls through to the go/stop test, misses it because the slots do not overlap,
            // and returns tappedNothing.
            if ( !(tappedY > zoomButtonTop) &&
                 !(tappedY < zoomButtonBottom) &&
                 !(tappedX < zoomButtonLeft) &&
                 !(tappedX > zoomButtonRight) && FinalGame.allowMovement)
            {
                FinalGame.ToggleZoom();
                // The label doubles as the zoom state: it names the action the next tap will take,
                // and it is flipped after each toggle.
                if ( zoomButton.Label == "Zoom-In")
                {
                    zoomButton.Label = "Zoom-Out";
                }
                else
                {
                    zoomButton.Label = "Zoom-In";
                }
                return TapResult.zoom;
            }


            /* check to see if we tapped the goStop button*/
            float buttonTop = goStopButton.CenterY + goStopButton.Height / 2;
            float buttonBottom = goStopButton.CenterY - goStopButton.Height / 2;
            float buttonLeft = goStopButton.CenterX - goStopButton.Width / 2;
            float buttonRight = goStopButton.CenterX + goStopButton.Width / 2;

            if ( !(tappedY > buttonTop) &&
                 !(tappedY < buttonBottom) &&
                 !(tappedX < buttonLeft) &&
                 !(tappedX > buttonRight) )
            {
                    // Every go/stop tap first resets to the zoomed-out view and the matching
                    // Zoom-In label, whether it starts or stops the level.
                    FinalGame.zoomOut();
                    zoomButton.Label = "Zoom-In";
                // start or stop the level based on the current state
                gameActorMgr.ToggleSpawner();

                // The texture name is this class's only record of whether the level is running.
                // SetAvailableComponents resetting it to goButton therefore also resets this
                // toggle.
                if (goStopButton.Texture == "goButton")
                {
                    goStopButton.Texture = "stopButton";
                    goStopButton.Label = "STOP";
                    goStopButton.LabelColor = Color.White;
                }
                else
                {
                    goStopButton.Texture = "goButton";
                    goStopButton.Label = "GO";
                    goStopButton.LabelColor = Color.White;
                }

                return TapResult.goStop;
            }

            return TapResult.tappedNothing;
        }

        // converts a value passed in relative to screen and converts it into a value that is relative to the world
        public static Vector2 screenToWorld(Vector2 screenVector)
        {
            //first flip the vector because it is an opposite coordinate system
            screenVector.Y = _screenHeight - screenVector.Y;

            // Maps by proportion, using the screen size stored by the latest HudBar constructor.
            // Example: for an 800x480 screen and a world with min (0,0) and dimension (200,120), a
            // tap at (400,120) first flips to y 360, then becomes world (100,90).
            screenVector.X = XNACS1Base.World.WorldMin.X + (screenVector.X / _screenWidth) * XNACS1Base.World.WorldDimension.X;
            screenVector.Y = XNACS1Base.World.WorldMin.Y + (screenVector.Y / _screenHeight) * XNACS1Base.World.WorldDimension.Y;

            return screenVector;
        }



    }
}
