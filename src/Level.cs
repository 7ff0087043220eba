/*
 * Holds one level of the game: the world size, the background image, which of four hard-coded
 * layouts to build, and the player's allowance of machine parts. The constructor only stores its
 * arguments. InitializeLevel then sets the world coordinates, builds the background and a fresh
 * ActorManager, and runs one build method, which fills the music name, the menu arrays and the
 * walls, spawner and receptacle. After that, the menu reads buttons by index through the
 * accessors, getNewComponent spends allowance to create parts, and incrementComponentCount gives
 * allowance back. UnloadLevel releases the background and the manager.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace _490final
{
    public class Level
    {
        /// <summary>
        /// Created by InitializeLevel so that its bottom edge is at y = 0 and it covers the lower
        /// 90% of the world height. Its width and height size the ActorManager and place the
        /// borders in the build methods.
        /// </summary>
        internal XNACS1Rectangle background { get; set; }
        /// <summary>
        /// Null until InitializeLevel runs, and null again after UnloadLevel.
        /// </summary>
        internal ActorManager levelActorMgr;
        /// <summary>
        /// Copied from levelNumber in InitializeLevel. It picks the build method and is passed to
        /// ActorManager, while the allowance methods switch on levelNumber itself.
        /// </summary>
        private int hardCodedLevelNumber;

        private string[] menuButtonTextures;
        private string[] menuButtonNames;
        /// <summary>
        /// Remaining allowance for each part, indexed by menu button so that it lines up with
        /// menuButtonTextures and menuButtonNames. It stays null until a build method runs.
        /// </summary>
        private int[] componentCounts;
        private string backgroundImage;
        private int levelNumber;
        private string levelMusic;
        public string[] MenuButtonTextures
        {
            get
            {
                return menuButtonTextures;
            }
        }
        public string[] MenuButtonNames
        {
            get
            {
                return menuButtonNames;
            }
        }
        public int[] ComponentCounts
        {
            get
            {
                return componentCounts;
            }
        }
        /// <summary>
        /// World width passed to SetWorldCoordinate. Layout code reads the resulting height from
        /// WorldDimension rather than working it out here.
        /// </summary>
        internal float width { get; set; }
        public string LevelMusic
        {
            get
            {
                return levelMusic;
            }
        }
        /// <summary>
        /// Only stores its arguments. The world, the background and the actors stay untouched until
        /// InitializeLevel is called.
        /// </summary>
        public Level(float WorldWidth, string backgroundFilename, int hardCodedLevel)
        {
            width = WorldWidth;
            backgroundImage = backgroundFilename;
            levelNumber = hardCodedLevel;
        }

        internal void InitializeLevel()
        {
            // This must come first, because the background and every position in the build methods
            // read WorldDimension.
            XNACS1Base.World.SetWorldCoordinate(Vector2.Zero, width);
            hardCodedLevelNumber = levelNumber;

            // The centre sits 5% of the height below the middle and the height is 90% of the
            // world. For a world 200 by 300, the centre is (100, 135) and the size is 200 by 270,
            // so the rectangle spans y 0 to 270 and leaves the top 30 uncovered.
            background = new XNACS1Rectangle(
                new Vector2(
                    XNACS1Base.World.WorldDimension.X / 2,
                    XNACS1Base.World.WorldDimension.Y / 2 - (XNACS1Base.World.WorldDimension.Y * .1f / 2)
                    ),
                XNACS1Base.World.WorldDimension.X,
                XNACS1Base.World.WorldDimension.Y - (XNACS1Base.World.WorldDimension.Y * .1f),
                backgroundImage);



            // The manager gets the background's size, not the full world size, so its area matches
            // the 90% band.
            levelActorMgr = new ActorManager(background.Width, background.Height, hardCodedLevelNumber);

            // A level number outside 0 to 3 builds nothing. The music and menu arrays then stay
            // null, so the button accessors throw NullReferenceException.
            switch (hardCodedLevelNumber)
            {
                case 0:
                    buildLevelOne();
                    break;
                case 1:
                    buildLevelTwo();
                    break;
                case 2:
                    buildLevelThree();
                    break;
                case 3:
                    buildLevelFour();
                    break;
            }
        }
        /// <summary>
        /// After this call the manager is null, so a second call without another InitializeLevel
        /// throws NullReferenceException at levelActorMgr.Unload. InitializeLevel creates a new
        /// background and manager.
        /// </summary>
        internal void UnloadLevel()
        {
            background.RemoveFromAutoDrawSet();
            levelActorMgr.Unload();
            levelActorMgr = null;
        }
        private void buildLevelOne()
        {
            // The cue name is only stored here and read through LevelMusic.
            levelMusic = "AmazingPlan";
            // Six buttons in menu order. Index 5 is the cancel button, for which getNewComponent
            // returns null and whose allowance is 0.
            menuButtonTextures = new string[] { WoodRamp.menuImage, MetalRamp.menuImage, Mover.menuImage, Cannon.menuImage, Fan.menuImage, "cancelButton" };
            menuButtonNames = new string[] { WoodRamp.name, MetalRamp.name, Mover.name, Cannon.name, Fan.name, "CancelButton" };
            // One of each part at buttons 0 to 4, and none for cancel.
            componentCounts = new int[] { 1, 1, 1, 1, 1, 0 };

            //Add Borders
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(0 - 54, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));
            // The right side wall is centred at x 154 with width 100, so it spans x 104 to 204.
            // The left wall above spans -104 to -4. Both have height background.Height + 200
            // centred at background.Height/2 + 100, so they run from y 0 up to 200 above the
            // background's top.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(154, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));

            // Centred at y -50 with height 100, this floor's top edge lies exactly at y 0, the
            // background's bottom. Its width is 200 more than the background, so it reaches 100
            // past each side.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(background.Width / 2, 0 - 50), (200 + background.Width), 100, 0f, .75f, 0.05f));

            // A 25 by 5 ledge, 15 right of the middle and 35 below mid-height.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(XNACS1Base.World.WorldDimension.X / 2 + 15, XNACS1Base.World.WorldDimension.Y / 2 - (35)), 25, 5, 0f, .75f, 0.025f));
            // A 25 by 10 block spanning y 0 to 10, at the same x as the receptacle. The
            // receptacle's centre at y 15 with height 10 puts it at y 10 to 20, resting on top of
            // this block.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(XNACS1Base.World.WorldDimension.X / 2 + 15, 5), 25, 10, 0f, .75f, 0.025f));

            //Add Spawner
            levelActorMgr.newSpawner(new Spawner(new Vector2(XNACS1Base.World.WorldDimension.X / 2 - (6), 121), 15f, 30f, 0f, 0f, 0f, 50, 20, 60f, false, 0, 0));

            //Add Receptacle
            levelActorMgr.newReceptacle(new Receptacle(new Vector2(XNACS1Base.World.WorldDimension.X / 2 + 15, 15), 10, 10, 0));

        }
        private void buildLevelTwo()
        {
            levelMusic = "IronHorse";
            // Same six buttons as level one; only the counts below differ.
            menuButtonTextures = new string[] { WoodRamp.menuImage, MetalRamp.menuImage, Mover.menuImage, Cannon.menuImage, Fan.menuImage, "cancelButton" };
            menuButtonNames = new string[] { WoodRamp.name, MetalRamp.name, Mover.name, Cannon.name, Fan.name, "CancelButton" };
            // Two wood ramps, two metal ramps, one mover, two cannons and one fan.
            componentCounts = new int[] { 2, 2, 1, 2, 1, 0 };


            //Add Borders
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(0 - 54, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(154, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));

            // Same full-width floor as level one, top edge at y 0.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(background.Width / 2, 0 - 50), (200 + background.Width), 100, 0f, .75f, 0.05f));

            // Two 30-wide shelves at y 50 and 100. The spawner at y 70 lies between them, and the
            // receptacle at y 110 (spanning 105 to 115) sits just above the upper shelf, whose top
            // is at 102.5.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 50), (30), 5, 0f, .75f, 0.025f));
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 100), (30), 5, 0f, .75f, 0.025f));

            //Add Spawner
            levelActorMgr.newSpawner(new Spawner(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 70), 15f, 30f, 0f, 0f, 0f, 50, 20, 60f, false, 0, 0));

            //Add Receptacle
            levelActorMgr.newReceptacle(new Receptacle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 110), 10, 10, 0));
        }
        private void buildLevelThree()
        {
            levelMusic = "VillainousTreachery";
            // Same six buttons again.
            menuButtonTextures = new string[] { WoodRamp.menuImage, MetalRamp.menuImage, Mover.menuImage, Cannon.menuImage, Fan.menuImage, "cancelButton" };
            menuButtonNames = new string[] { WoodRamp.name, MetalRamp.name, Mover.name, Cannon.name, Fan.name, "CancelButton" };
            // Two wood ramps, one metal ramp, two movers, two cannons and two fans.
            componentCounts = new int[] { 2, 1, 2, 2, 2, 0 };


            //Add Borders
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(0 - 54, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));
            // The right wall is centred at 254 here, so it spans x 204 to 304, 100 further right
            // than in levels one and two.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(254, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));

            // This level has no full-width floor, only this 50-wide block at the right end. It
            // spans x from background.Width - 50 to background.Width and y from -102.5 to 2.5. The
            // receptacle at x WorldDimension.X - 30 sits over it, since the background's width
            // equals WorldDimension.X.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(background.Width - 25, 0 - 50), (50), 105, 0f, .0f, 0.5f));

            // A full-width shelf halfway up the background, which separates the spawner from the
            // piggy bank. It is made before the portals so they are drawn over it, and added after
            // them so a coin falling onto a portal meets the portal first.
            Wall shelf = new Wall(new Vector2(background.Width / 2, background.Height / 2), (200 + background.Width), 4, 0f, .75f, 0.05f);

            // The two portals mirror each other across the middle. Each takes one point 70 to one
            // side at height 150 and one point 75 to the other side at height 100.
            levelActorMgr.addEnvironmentalObject(new StaticPortal(new Vector2(XNACS1Base.World.WorldDimension.X / 2 + 70, 150), new Vector2(XNACS1Base.World.WorldDimension.X / 2 - 75, 100), 30f, 3, true, Vector2.Zero));
            levelActorMgr.addEnvironmentalObject(new StaticPortal(new Vector2(XNACS1Base.World.WorldDimension.X / 2 - 70, 150), new Vector2(XNACS1Base.World.WorldDimension.X / 2 + 75, 100), 30f, 3, true, Vector2.Zero));

            levelActorMgr.addEnvironmentalObject(shelf);

            //Add Spawner
            levelActorMgr.newSpawner(new Spawner(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 280), 15f, 30f, 0f, 0f, 0f, 50, 20, 60f, false, 0, 0));

            //Add Receptacle
            levelActorMgr.newReceptacle(new Receptacle(new Vector2(XNACS1Base.World.WorldDimension.X - 30, 10), 10, 10, 0));
        }
        private void buildLevelFour()
        {
            levelMusic = "BeachParty";
            // Same six buttons again.
            menuButtonTextures = new string[] { WoodRamp.menuImage, MetalRamp.menuImage, Mover.menuImage, Cannon.menuImage, Fan.menuImage, "cancelButton" };
            menuButtonNames = new string[] { WoodRamp.name, MetalRamp.name, Mover.name, Cannon.name, Fan.name, "CancelButton" };
            // One of each part except cannons, which get four.
            componentCounts = new int[] { 1, 1, 1, 4, 1, 0 };

            //Add Borders
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(0 - 54, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));
            // The right wall spans x 204 to 304, as in level three.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(254, background.Height / 2 + 100), (100), background.Height + 200, 0f, 1f, 0f));

            // The only floor piece is an 80 by 10 wall centred 10 left of the middle, spanning y 5
            // to 15. The receptacle centred at y 30 lies above it, not on it.
            levelActorMgr.addEnvironmentalObject(new Wall(new Vector2(XNACS1Base.World.WorldDimension.X / 2 - 10, 10), (80), 10, 0f, .75f, 0.05f));

            //Add Spawner
            levelActorMgr.newSpawner(new Spawner(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 260), 15f, 30f, 0f, 0f, 0f, 50, 20, 60f,
                true, 20f, 180f));

            //Add Receptacle
            levelActorMgr.newReceptacle(new Receptacle(new Vector2(XNACS1Base.World.WorldDimension.X / 2, 30), 10, 10, 0));
        }
        /// <summary>
        /// The three accessors read the arrays by menu index. An index outside 0 to 5 throws
        /// IndexOutOfRangeException, and a call before a build method has run throws
        /// NullReferenceException.
        /// </summary>
        public string returnButtonTexture(int buttonIndex)
        {
            return menuButtonTextures[buttonIndex];
        }
        public string returnButtonName(int buttonIndex)
        {
            return menuButtonNames[buttonIndex];
        }
        /// <summary>
        /// Returns the live count, so it reflects every spend by getNewComponent and every return
        /// by incrementComponentCount.
        /// </summary>
        public int returnComponentCount(int buttonIndex)
        {
            return componentCounts[buttonIndex];
        }
        /// <summary>
        /// Returns one part to the allowance, at the index getNewComponent spends it from: wood
        /// ramp 0, metal ramp 1, mover 2, cannon 3, fan 4. Any other type changes nothing.
        /// </summary>
        public void incrementComponentCount(ComponentType type)
        {
            // Every level case uses the same type-to-index mapping, so only the level number
            // matters for whether anything happens: outside 0 to 3 nothing changes. No upper bound
            // is applied, so returns can lift a count above the level's starting allowance.
            switch (levelNumber)
            {
                case 0:
                    switch (type)
                    {
                        case ComponentType.rampWood:
                            componentCounts[0]++;
                            break;
                        case ComponentType.rampMetal:
                            componentCounts[1]++;
                            break;
                        case ComponentType.lifter:
                            componentCounts[2]++;
                            break;
                        case ComponentType.cannon:
                            componentCounts[3]++;
                            break;
                        case ComponentType.fan:
                            componentCounts[4]++;
                            break;
                    }
                    break;
                case 1:
                    switch (type)
                    {
                        case ComponentType.rampWood:
                            componentCounts[0]++;
                            break;
                        case ComponentType.rampMetal:
                            componentCounts[1]++;
                            break;
                        case ComponentType.lifter:
                            componentCounts[2]++;
                            break;
                        case ComponentType.cannon:
                            componentCounts[3]++;
                            break;
                        case ComponentType.fan:
                            componentCounts[4]++;
                            break;
                    }
                    break;
                case 2:
                    switch (type)
                    {
                        case ComponentType.rampWood:
                            componentCounts[0]++;
                            break;
                        case ComponentType.rampMetal:
                            componentCounts[1]++;
                            break;
                        case ComponentType.lifter:
                            componentCounts[2]++;
                            break;
                        case ComponentType.cannon:
                            componentCounts[3]++;
                            break;
                        case ComponentType.fan:
                            componentCounts[4]++;
                            break;
                    }
                    break;
                case 3:
                    switch (type)
                    {
                        case ComponentType.rampWood:
                            componentCounts[0]++;
                            break;
                        case ComponentType.rampMetal:
                            componentCounts[1]++;
                            break;
                        case ComponentType.lifter:
                            componentCounts[2]++;
                            break;
                        case ComponentType.cannon:
                            componentCounts[3]++;
                            break;
                        case ComponentType.fan:
                            componentCounts[4]++;
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Subtracts one without comparing against zero. getNewComponent is the path that checks
        /// the count before spending.
        /// </summary>
        public void decrementComponentCount(int buttonIndex)
        {
            componentCounts[buttonIndex]--;
        }
        /// <summary>
        /// Spends one unit of the pressed button's allowance and returns a new part centred in the
        /// world. It returns null with no change when the allowance is used up, when the button is
        /// cancel or unknown, or when the level is not 0 to 3. The part types, sizes and trailing
        /// arguments are the same in all four levels.
        /// </summary>
        public MachineComponent getNewComponent(int touchedButton)
        {

            // The four level cases are identical. A level number outside them falls straight to
            // the final return null.
            switch (levelNumber)
            {
                case 0:
                    switch (touchedButton)
                    {
                        case (0):
                            // For example, level two starts with 2 wood ramps: two presses return
                            // two ramps and leave 0, and a third press fails this test and gets
                            // null.
                            if (componentCounts[0] > 0)
                            {
                                componentCounts[0]--;
                                // Every new part starts at the world's centre, half of
                                // WorldDimension on each axis.
                                return new WoodRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .05f, .75f);
                            }
                            // When the count is zero, this break leaves the inner switch, the
                            // outer break follows, and the method ends at return null with the
                            // count unchanged.
                            break;
                        case (1):
                            if (componentCounts[1] > 0)
                            {
                                componentCounts[1]--;
                                return new MetalRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .025f, .9f);
                            }
                            break;
                        case (2):
                            if (componentCounts[2] > 0)
                            {
                                componentCounts[2]--;
                                return new Mover(XNACS1Base.World.WorldDimension / 2, 10, 40, 0, .1f, .6f);
                            }
                            break;
                        case (3):
                            if (componentCounts[3] > 0)
                            {
                                componentCounts[3]--;
                                return new Cannon(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (4):
                            if (componentCounts[4] > 0)
                            {
                                componentCounts[4]--;
                                return new Fan(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        // The cancel button, like any index other than 0 to 4, yields null without
                        // touching any count.
                        case (5):
                            return null;
                        default:
                            return null;

                    }
                    break;
                case 1:
                    switch (touchedButton)
                    {
                        case (0):
                            if (componentCounts[0] > 0)
                            {
                                componentCounts[0]--;
                                return new WoodRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .05f, .75f);
                            }
                            break;
                        case (1):
                            if (componentCounts[1] > 0)
                            {
                                componentCounts[1]--;
                                return new MetalRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .025f, .9f);
                            }
                            break;
                        case (2):
                            if (componentCounts[2] > 0)
                            {
                                componentCounts[2]--;
                                return new Mover(XNACS1Base.World.WorldDimension / 2, 10, 40, 0, .1f, .6f);
                            }
                            break;
                        case (3):
                            if (componentCounts[3] > 0)
                            {
                                componentCounts[3]--;
                                return new Cannon(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (4):
                            if (componentCounts[4] > 0)
                            {
                                componentCounts[4]--;
                                return new Fan(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (5):
                            return null;
                        default:
                            return null;

                    }
                    break;
                case 2:
                    switch (touchedButton)
                    {
                        case (0):
                            if (componentCounts[0] > 0)
                            {
                                componentCounts[0]--;
                                return new WoodRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .05f, .75f);
                            }
                            break;
                        case (1):
                            if (componentCounts[1] > 0)
                            {
                                componentCounts[1]--;
                                return new MetalRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .025f, .9f);
                            }
                            break;
                        case (2):
                            if (componentCounts[2] > 0)
                            {
                                componentCounts[2]--;
                                return new Mover(XNACS1Base.World.WorldDimension / 2, 10, 40, 0, .1f, .6f);
                            }
                            break;
                        case (3):
                            if (componentCounts[3] > 0)
                            {
                                componentCounts[3]--;
                                return new Cannon(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (4):
                            if (componentCounts[4] > 0)
                            {
                                componentCounts[4]--;
                                return new Fan(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (5):
                            return null;
                        default:
                            return null;

                    }
                    break;
                case 3:
                    switch (touchedButton)
                    {
                        case (0):
                            if (componentCounts[0] > 0)
                            {
                                componentCounts[0]--;
                                return new WoodRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .05f, .75f);
                            }
                            break;
                        case (1):
                            if (componentCounts[1] > 0)
                            {
                                componentCounts[1]--;
                                return new MetalRamp(XNACS1Base.World.WorldDimension / 2, 20, 10, 0, .025f, .9f);
                            }
                            break;
                        case (2):
                            if (componentCounts[2] > 0)
                            {
                                componentCounts[2]--;
                                return new Mover(XNACS1Base.World.WorldDimension / 2, 10, 40, 0, .1f, .6f);
                            }
                            break;
                        case (3):
                            if (componentCounts[3] > 0)
                            {
                                componentCounts[3]--;
                                return new Cannon(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (4):
                            if (componentCounts[4] > 0)
                            {
                                componentCounts[4]--;
                                return new Fan(XNACS1Base.World.WorldDimension / 2, 20, 20, 0, .1f, .6f);
                            }
                            break;
                        case (5):
                            return null;
                        default:
                            return null;

                    }
                    break;
            }

            // Reached for an empty allowance or an unhandled level number.
            return null;
        }
    }
}
