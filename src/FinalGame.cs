/*
 * Top-level game loop, built as a state machine over five screens: main menu, level select,
 * credits, a running level and the level-end screen. Each UpdateWorld call drains every queued
 * touch gesture and routes it to the handler for the current state; those handlers swap which
 * screens are shown and change the state. While in a level, it also updates the HUD and the
 * level's actor manager, and it starts a countdown to the level-end screen once every spawned coin
 * is used. Static zoom and coordinate helpers share the current level and screen size with other
 * classes.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;

using XNACS1Lib;


namespace _490final
{
    public class FinalGame : XNACS1Base
    {
        /// <summary>
        /// Seconds to wait after the last coin is used before the level-end screen appears, in the
        /// world's ticks: with 60 ticks per second that is 5 * 60 = 300 ticks.
        /// </summary>
        const int DELAY_AFTER_COINS = 5;
        /// <summary>
        /// Read from World once, when the type is first used, and used to turn the delay in seconds
        /// into ticks.
        /// </summary>
        static readonly int TICKS_PER_SECOND = World.TicksInASecond;
        
        /// <summary>
        /// Counts down only while every spawned coin has been used, and is reset to the full delay
        /// whenever a level is entered.
        /// </summary>
        int ticksUntilLevelEnd = DELAY_AFTER_COINS * TICKS_PER_SECOND;

        private enum GameStates
        {
            inLevel,
            levelEnded,
            mainMenu,
            credits,
            levelSelect
        }
        /// <summary>
        /// Selects which gesture handler runs; it starts at mainMenu to match the only screen shown
        /// by InitializeWorld.
        /// </summary>
        private GameStates currentGameState;
        private LevelEnd levelEnded;
        private HudBar gameHud;
        
        #region World Constants
        private static int _screenWidth;
        private static int _screenHeight;
        #endregion

        #region Menu/Main Screens

        private MainMenu mainMenuScreen;
        private LevelSelect levelSelectScreen;
        private Credits creditsScreen;

        #endregion

        #region Level Array Vars.

        /// <summary>
        /// Four levels, indexed 0 to 3, which the level-select buttons level1 to level4 map onto.
        /// </summary>
        private static Level[] allLevels = new Level[4];
        /// <summary>
        /// Set to -1 by level-select presses that are not levels, which stops the level from being
        /// entered. It is static so that the zoom helpers can read the level width.
        /// </summary>
        private static int currentLevel = 0;

        #endregion

        #region Zoom Vars.
        /// <summary>
        /// Divisor for the visible width when zoomed in: a level width of 100 shows 100 / 1.5,
        /// about 66.7 units.
        /// </summary>
        private static float zoomLevel = 1.5f; //change level of zoom
        /// <summary>
        /// Either 1 or zoomLevel, matching isZoomed; panning divides by it so that dragging keeps
        /// the current zoom.
        /// </summary>
        private static float currentZoom = 1.0f;
        public static bool isZoomed = false; //keeps track if zoomed in or not
        /// <summary>
        /// Gates zooming, panning and MachineComponent.dragTo; while false, all three do nothing.
        /// </summary>
        public static bool allowMovement = true;
        #endregion

        /// <summary>
        /// Toggled from the main menu, which also swaps gameModeIcon's texture between the two
        /// images.
        /// </summary>
        public static bool kelvinMode { get; set; }

        #region Screen Images
        private XNACS1Rectangle gameModeIcon;

        #endregion
        protected override void InitializeWorld()
        {
            //basic game set up
            TouchPanel.EnabledGestures = GestureType.FreeDrag | GestureType.Tap | GestureType.DoubleTap;

            World.SetBackgroundColor(Color.Black);

            levelEnded = new LevelEnd();

            // Array of Levels + Backgrounds
            // Background Order: 1) Tall city, 2) Federal Reserve, 3) Island w/ White House, 4) Island

            allLevels[0] = new Level(100, "tallCityBackground", 0);
            allLevels[1] = new Level(100, "tallCityBackground", 1);
            allLevels[2] = new Level(200, "FedResAndIsland", 2);
            allLevels[3] = new Level(200, "islandBackground", 3);


            kelvinMode = false;

            //set world coords
            
            _screenWidth = Window.ClientBounds.Right;
            _screenHeight = Window.ClientBounds.Bottom;

            gameHud = new HudBar(Window.ClientBounds.Right, Window.ClientBounds.Bottom);
            currentGameState = GameStates.mainMenu;


            creditsScreen = new Credits();
            levelSelectScreen = new LevelSelect();
            mainMenuScreen = new MainMenu();
            // Only the main menu is shown at start, in line with the mainMenu state.
            mainMenuScreen.Show();


            gameModeIcon = new XNACS1Rectangle(new Vector2(90, 150), 20, 20, "fatCat");

            base.InitializeWorld();
            PlayBackgroundAudio("PluckyDaisy", 1.0f);
        }

        protected override void UpdateWorld()
        {

            if (currentGameState == GameStates.inLevel)
            {
                // The countdown runs only while the two spawner counts are equal; if they differ
                // again it pauses but keeps its progress.
                bool allMoneyUsed = (Spawner.Total_Spawns == Spawner.Coins_Used);

                if (allMoneyUsed)
                {
                    ticksUntilLevelEnd--;
                    if (ticksUntilLevelEnd <= 0)
                    {
                        // The level actors are still updated for the rest of this call, since this
                        // block continues after the state change.
                        currentGameState = GameStates.levelEnded;
                        PlayBackgroundAudio("GoldRush", 1.0f);
                        levelEnded.Show();
                    }
                }

                // ---------- HANDLING TOUCHES --------------- //
                while (TouchPanel.IsGestureAvailable)
                {
                    getAndProcessGesture();
                }

                gameHud.Update();
                allLevels[currentLevel].levelActorMgr.Update();
            }

            // Every other screen drains its gestures the same way and updates nothing else.
            if (currentGameState == GameStates.levelEnded)
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    getAndProcessGesture();
                }
            }

            if (currentGameState == GameStates.mainMenu)
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    getAndProcessGesture();
                }
            }

            if (currentGameState == GameStates.levelSelect)
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    getAndProcessGesture();
                }
            }

            if (currentGameState == GameStates.credits)
            {
                while (TouchPanel.IsGestureAvailable)
                {
                    getAndProcessGesture();
                }
            }

            base.UpdateWorld();
        }


        #region Touch Handling
        private void getAndProcessGesture()
        {
            switch (currentGameState)
            {
                case GameStates.inLevel:
                    getAndProcessGestureInLevel();
                    break;
                case GameStates.levelEnded:
                    getAndProcessGestureLevelEnded();
                    break;
                case GameStates.mainMenu:
                    getAndProcessGestureMainMenu();
                    break;
                case GameStates.levelSelect:
                    getAndProcessGestureLevelSelect();
                    break;
                case GameStates.credits:
                    getAndProcessGestureCredits();
                    break;
                default:
                    break;
            }

        }

        private void getAndProcessGestureCredits()
        {
            var g = TouchPanel.ReadGesture();

            switch (g.GestureType)
            {
                case GestureType.Tap:
                    creditsScreen.Hide();
                    mainMenuScreen.Show();
                    currentGameState = GameStates.mainMenu;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// A tap on a level button stores its index; returnToMain and nothing set currentLevel to
        /// -1 so that the entry block below is skipped.
        /// </summary>
        private void getAndProcessGestureLevelSelect()
        {
            var g = TouchPanel.ReadGesture();
            LevelSelectButton.LevelSelectPress thePress;
            switch (g.GestureType)
            {
                case GestureType.Tap:
                     thePress = levelSelectScreen.HandleSingleTap(g.Position);
                    switch (thePress)
                    {
                        case LevelSelectButton.LevelSelectPress.level1:
                            currentLevel = 0;
                            break;
                        case LevelSelectButton.LevelSelectPress.level2:
                            currentLevel = 1;
                            break;
                        case LevelSelectButton.LevelSelectPress.level3:
                            currentLevel = 2;
                            break;
                        case LevelSelectButton.LevelSelectPress.level4:
                            currentLevel = 3;
                            break;
                        case LevelSelectButton.LevelSelectPress.returnToMain:
                            currentGameState = GameStates.mainMenu;
                            levelSelectScreen.Hide();
                            mainMenuScreen.Show();
                            currentLevel = -1; //prevent entering the level
                            break;
                        case LevelSelectButton.LevelSelectPress.nothing:
                            currentLevel = -1;
                            break;
                    }

                    // Entering a level resets the level-end countdown, so a count left over from
                    // the last level does not carry over. It then initializes the level, starts
                    // its music and gives the HUD the level's components.
                    if (currentLevel >= 0)
                    {
                        //hide everything and go to level.
                        levelSelectScreen.Hide();
                        currentGameState = GameStates.inLevel;
                        ticksUntilLevelEnd = DELAY_AFTER_COINS * TICKS_PER_SECOND;
                        //select the level that was chosen
                        allLevels[currentLevel].InitializeLevel();
                        PlayBackgroundAudio(allLevels[currentLevel].LevelMusic, 1.0f);
                        gameHud.SetAvailableComponents(ref allLevels[currentLevel]);
                        
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Main-menu taps switch screens, exit, or toggle kelvinMode along with its icon; other
        /// gestures are read and dropped.
        /// </summary>
        private void getAndProcessGestureMainMenu()
        {
            var g = TouchPanel.ReadGesture();
            MainMenuButton.MenuPress thePress;
            switch (g.GestureType)
            {
                case GestureType.Tap:
                    thePress = mainMenuScreen.HandleSingleTap(g.Position);
                    switch(thePress)
                    {
                        case MainMenuButton.MenuPress.levelSelect:
                            currentGameState = GameStates.levelSelect;
                            mainMenuScreen.Hide();
                            levelSelectScreen.Show();
                            break;
                        case MainMenuButton.MenuPress.credits:
                            currentGameState = GameStates.credits;
                            mainMenuScreen.Hide();
                            creditsScreen.Show();
                            break;
                        case MainMenuButton.MenuPress.exitGame:
                            Exit();
                            break;
                        case MainMenuButton.MenuPress.kelvinMode:
                            if (!kelvinMode)
                            {
                                //enable kelvin mode and update the image.
                                kelvinMode = true;
                                gameModeIcon.Texture = "InstructorHead";
                            }
                            else
                            {
                                kelvinMode = false;
                                gameModeIcon.Texture = "fatCat";
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// In a level, drags pan or move actors, taps go to the HUD first, and double taps go to
        /// the actors.
        /// </summary>
        private void getAndProcessGestureInLevel()
        {
            var g = TouchPanel.ReadGesture();
            switch (g.GestureType)
            {


                case (GestureType.FreeDrag):
                    // Determine which action(s) to quantify with touch

                    // If in zoom mode && the game allows this type of movement, then:
                    if (isZoomed && allowMovement)
                    {
                        //first try to use it for the actors
                        if (!allLevels[currentLevel].levelActorMgr.HandleFreeDrag(g))
                        {
                            // Shift the world left or right, depending on where player touches (in pixels)
                            var shiftAmount = convertScreenToWorldCoord(g.Delta);

                            // Are we trying to go beyond the world min?
                            var min = new Vector2(World.WorldMin.X - shiftAmount.X, World.WorldMin.Y - shiftAmount.Y);
                            // Keeps the view from passing the background's left and bottom edges.
                            if (min.X < 0) { min.X = 0; }
                            if (min.Y < 0) { min.Y = 0; }

                            // Are we trying to go beyond the world max?
                            float wWidth = allLevels[currentLevel].background.Width - min.X;
                            float wHeight = allLevels[currentLevel].background.Height - min.Y;

                            if (wWidth < World.WorldDimension.X) { min.X = allLevels[currentLevel].background.Width - World.WorldDimension.X; }
                            if (wHeight < World.WorldDimension.Y - gameHud.HudHeight) { min.Y = allLevels[currentLevel].background.Height - (World.WorldDimension.Y - gameHud.HudHeight); }

                            // Keeps the zoomed width while moving the origin to the clamped min.
                            World.SetWorldCoordinate(min, allLevels[currentLevel].width / currentZoom);
                        }
                    }
                    break;

                case (GestureType.Tap):

                    // The actors get the tap only when the HUD reports that it tapped nothing; the
                    // manager is passed by ref from the level.
                    TapResult tapResult = gameHud.HandleSingleTap(g.Position, ref allLevels[currentLevel].levelActorMgr);
                    if (tapResult == TapResult.tappedNothing)
                    {
                        allLevels[currentLevel].levelActorMgr.HandleSingleTap(g.Position);
                    }

                    break;

                case (GestureType.DoubleTap):

                    // Double taps count only while zoomed in and with no HUD menu open.
                    if (gameHud.State == HudBar.InGameMenuState.noMenu && isZoomed)
                    {
                        allLevels[currentLevel].levelActorMgr.HandleDoubleTap(g.Position, ref gameHud);
                    }

                    break;


                default:
                    break;

            }
        }

        /// <summary>
        /// Any tap on the level-end screen unloads the level and returns to level select with the
        /// menu music.
        /// </summary>
        private void getAndProcessGestureLevelEnded()
        {
            var g = TouchPanel.ReadGesture();

            switch (g.GestureType)
            {
                case GestureType.Tap:
                    allLevels[currentLevel].UnloadLevel();
                    levelEnded.Hide();
                    currentGameState = GameStates.levelSelect;
                    levelSelectScreen.Show();
                    PlayBackgroundAudio("PluckyDaisy", 1.0f);
                    break;
            }
        }
        #endregion

        #region Coordinate conversions and zoom
        // For zooming in or out
        public static void ToggleZoom()
        {
            if (isZoomed)
                zoomOut();
            else
                zoomIn();
        }

        // Zoom out
        public static void zoomOut()
        {
            // Shows the whole level from the origin; it does nothing while movement is locked.
            if (allowMovement)
            {
                World.SetWorldCoordinate(Vector2.Zero, allLevels[currentLevel].width);
                isZoomed = false;
                currentZoom = 1;
            }
        }

        // Zoom in
        public static void zoomIn()
        {
            if (allowMovement)
            {
                // Keeps the current lower-left corner and shrinks the visible width by zoomLevel.
                World.SetWorldCoordinate(World.WorldMin, allLevels[currentLevel].width / zoomLevel);
                isZoomed = true;
                currentZoom = zoomLevel;
            }
        }
        // Converts screen coordinates to world coordinates (for zoom)
        public static Vector2 convertScreenToWorldCoord(Vector2 screenVector)
        {
            // Scales a pixel delta to world units with no offset, and negates Y because screen Y
            // grows downward: 80 px on an 800 px screen with 100 visible units gives 10.
            screenVector.X = screenVector.X / _screenWidth * World.WorldDimension.X;
            screenVector.Y = screenVector.Y / _screenHeight * World.WorldDimension.Y * -1;
            return screenVector;
        }

        // Convert screen-touch to world coordinate
        public static Vector2 screenToWorld(Vector2 screenVector)
        {
            // Flips Y to bottom-up, then scales and offsets by WorldMin: on a 480 px tall screen,
            // touch Y 480 becomes 0, which maps to WorldMin.Y.
            screenVector.Y = _screenHeight - screenVector.Y;
            screenVector.X = World.WorldMin.X + (screenVector.X / _screenWidth) * World.WorldDimension.X;
            screenVector.Y = World.WorldMin.Y + (screenVector.Y / _screenHeight) * World.WorldDimension.Y;
            return screenVector;
        }

        #endregion


        /// <summary>
        /// Unloads the current level and starts the next one, wrapping from index 3 to 0. It resets
        /// the countdown and builds a fresh HUD, without changing the state or the music.
        /// </summary>
        private void goToNextLevel()
        {
            allLevels[currentLevel].UnloadLevel();
            currentLevel++;
            if (allLevels.Length < currentLevel + 1)
            {
                currentLevel = 0;
            }
            allLevels[currentLevel].InitializeLevel();
            ticksUntilLevelEnd = DELAY_AFTER_COINS * TICKS_PER_SECOND;

            gameHud = new HudBar(Window.ClientBounds.Right, Window.ClientBounds.Bottom);
            gameHud.SetAvailableComponents(ref allLevels[currentLevel]);
            
        }

    }
}
