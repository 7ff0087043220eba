/*
 * Plays the whole game through the Phone helper, one xUnit test per feature, tapping and dragging
 * in screen pixels and then reading back the visible primitives, their labels and textures, and
 * the console cues. Each test builds its own Phone, which resets the game's static view flags and
 * starts a fresh FinalGame, and disposes it at the end. Tests never run in parallel because the
 * auto-draw set and the counters they read are static. The button positions used here (menu rows
 * at y 360, 480 and 600; GO at (240, 40); add at (48, 40); zoom at (432, 40)) are the ones the
 * assertions show working.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using Xunit;

namespace _490final.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, played on the real FinalGame (screen pixels, 480 x 800).
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensOnTheMainMenu()
        {
            using (Phone phone = new Phone())
            {
                Assert.NotNull(phone.Shown("Play Game"));
                Assert.NotNull(phone.Shown("Credits"));
                Assert.NotNull(phone.Shown("Quit Game"));
                // The icon is the last visible primitive, so it is drawn on top of the menu.
                Assert.Equal("fatCat", phone.Drawn.Last().Texture);
                Assert.Contains("background PluckyDaisy", phone.Cues);
            }
        }

        [Fact]
        public void CreditsShowTheTeamAndATapReturns()
        {
            using (Phone phone = new Phone())
            {
                // The middle menu row at y 480 opens the credits and hides the main menu.
                phone.Tap(240, 480);
                Assert.Contains("Team Blueheron", phone.Drawn.Last().Label);
                Assert.Null(phone.Shown("Play Game"));

                // A tap near the lower-left corner leaves the credits and brings the main menu
                // back.
                phone.Tap(30, 770);
                Assert.NotNull(phone.Shown("Play Game"));
                Assert.DoesNotContain(phone.Drawn, p => p.Label != null && p.Label.Contains("Team Blueheron"));
            }
        }

        [Fact]
        public void QuitGameEndsTheProgram()
        {
            using (Phone phone = new Phone())
            {
                bool exiting = false;
                phone.Game.Exiting += (sender, args) => exiting = true;
                phone.Tap(240, 480);
                Assert.False(exiting);
                phone.Tap(30, 770);
                // The third menu row at y 600 quits, so the Exiting event fires only after this
                // tap.
                phone.Tap(240, 600);
                Assert.True(exiting);
            }
        }

        [Fact]
        public void KelvinModeTogglesTheIconAndTheCoins()
        {
            using (Phone phone = new Phone())
            {
                XNACS1Primitive icon = phone.Drawn.Last();
                // Each tap on the icon toggles the mode: the first shows InstructorHead, the
                // second restores fatCat, and the third, checked through the coins below, turns it
                // back on.
                phone.Tap(432, 80);
                Assert.Equal("InstructorHead", icon.Texture);
                phone.Tap(432, 80);
                Assert.Equal("fatCat", icon.Texture);
                Assert.False(FinalGame.kelvinMode);
                phone.Tap(432, 80);
                Assert.NotNull(phone.Shown("Play Game"));

                phone.StartLevel(1);
                // Pressing GO and waiting 30 frames gives the spawner time to drop coins that can
                // be checked.
                phone.Tap(240, 40);
                phone.Frames(30);
                Assert.NotEmpty(phone.DrawnOf<Money>());
                Assert.All(phone.DrawnOf<Money>(), coin => Assert.Equal("KelvinHead", coin.Texture));
            }
        }

        [Fact]
        public void LevelSelectOpensAndGoesBack()
        {
            using (Phone phone = new Phone())
            {
                phone.Tap(240, 360);
                foreach (string label in new[] { "Level 1", "Level 2", "Level 3", "Level 4", "Main Menu" })
                {
                    Assert.NotNull(phone.Shown(label));
                }

                // A tap on empty space below the buttons changes nothing and starts no level, so
                // no level music plays.
                phone.Tap(240, 720);
                Assert.NotNull(phone.Shown("Level 1"));
                Assert.DoesNotContain("background AmazingPlan", phone.Cues);

                // In the level select, the row at y 600 is Main Menu.
                phone.Tap(240, 600);
                Assert.NotNull(phone.Shown("Play Game"));
                Assert.Null(phone.Shown("Level 1"));
            }
        }

        [Theory]
        [InlineData(1, "AmazingPlan", 5, 100)]
        [InlineData(2, "IronHorse", 5, 100)]
        [InlineData(3, "VillainousTreachery", 4, 200)]
        [InlineData(4, "BeachParty", 3, 200)]
        public void PlayALevelBuildsItsLayout(int level, string cue, int walls, float width)
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(level);

                Assert.Contains("background " + cue, phone.Cues);
                // The world width is the level's own width: 100 units for levels 1 and 2 and 200
                // units for levels 3 and 4.
                Assert.Equal(width, XNACS1Base.World.WorldDimension.X);
                Assert.Equal(walls, phone.DrawnOf<Wall>().Count);
                Assert.Single(phone.DrawnOf<Spawner>());
                Assert.Single(phone.DrawnOf<Receptacle>());
                // Only level 3 has the two fixed portals.
                Assert.Equal(level == 3 ? 2 : 0, phone.DrawnOf<StaticPortal>().Count);
                foreach (string label in new[] { "50", "GO", "00:00", "Zoom-In" })
                {
                    Assert.NotNull(phone.Shown(label));
                }

                // Only level 4 has a helicopter; after 10 frames it has moved left, and the
                // spawner's CenterX equals it, so the spawner moves with it.
                XNACS1Primitive helicopter = phone.Drawn.SingleOrDefault(p => p.Texture == "spawnerHelicopter");
                Assert.Equal(level == 4, helicopter != null);
                if (helicopter != null)
                {
                    float startX = helicopter.CenterX;
                    phone.Frames(10);
                    Assert.True(helicopter.CenterX < startX);
                    Assert.Equal(helicopter.CenterX, phone.DrawnOf<Spawner>()[0].CenterX);
                }
            }
        }

        [Fact]
        public void AddAPartPlacesItAndSpendsItsCount()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(1);
                // The add menu lists five parts, and each one starts with a count of one, shown as
                // a "1" label.
                phone.Tap(48, 40);
                foreach (string name in new[] { "Wood Ramp", "Metal Ramp", "Coin Mover", "Cannon", "Fan" })
                {
                    Assert.NotNull(phone.Shown(name));
                }
                Assert.Equal(5, phone.Drawn.Count(p => p.Label == "1"));

                // Tap (360, 400) is AddPart button 3 (x 120 + 240, y 160 + 240), the Cannon.
                // Placing it zooms the view in and closes the menu.
                phone.Tap(360, 400);
                Cannon cannon = Assert.Single(phone.DrawnOf<Cannon>());
                // The expected spot is given as an offset from the view's lower-left corner, so it
                // holds wherever the view has been panned.
                RuleTests.AssertNear(XNACS1Base.World.WorldMin + new Vector2(50, 250 / 3f), cannon.Center);
                Assert.True(FinalGame.isZoomed);
                Assert.Null(phone.Shown("Cannon"));

                phone.Tap(48, 40);
                // Only the cannon's count has dropped to zero; tapping its button again and then
                // cancelling (button 5) still leaves one component.
                Assert.Single(phone.Drawn, p => p.Label == "0");
                phone.Tap(360, 400);
                phone.AddPart(5);
                Assert.Single(phone.DrawnOf<MachineComponent>());
            }
        }

        [Fact]
        public void ZoomTogglesTheViewAndItsLabel()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(1);
                phone.Tap(432, 40);
                Assert.NotNull(phone.Shown("Zoom-Out"));
                // Zooming in divides the visible width by 1.5: 100 / 1.5 = 66.667, checked to
                // three decimals.
                Assert.Equal(100 / 1.5f, XNACS1Base.World.WorldDimension.X, 3);

                phone.Tap(432, 40);
                Assert.NotNull(phone.Shown("Zoom-In"));
                Assert.Equal(100, XNACS1Base.World.WorldDimension.X);
            }
        }

        [Fact]
        public void DragMovesAPartOrPansTheViewInsideTheLevel()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(1);
                phone.AddPart(0);
                WoodRamp ramp = Assert.Single(phone.DrawnOf<WoodRamp>());

                // The drag starts on the ramp and ends at (200, 500), so the ramp's centre becomes
                // exactly that pixel mapped into the world.
                phone.Drag(360, 200, -160, 300);
                Assert.Equal(FinalGame.screenToWorld(new Vector2(200, 500)), ramp.Center);

                Vector2 placed = ramp.Center;
                // These two drags start off the ramp, so they pan the view (310 px left, then 610
                // px down) and leave the ramp where it was.
                phone.Drag(400, 700, -310, 0);
                phone.Drag(450, 100, 0, 610);
                Assert.Equal(placed, ramp.Center);
                // Dragged past the level's right and top edges: the view stops at them, the top
                // one left under the HUD bar.
                Assert.Equal(100, XNACS1Base.World.WorldMax.X, 3);
                // Worked number: the zoomed view is 66.667 units wide and 66.667 / 0.6 = 111.11
                // units tall (the screen is 480 / 800), a tenth of that is 11.11, so the top edge
                // is about 161.11.
                Assert.Equal(150 + 100 / 1.5f / 0.6f * 0.1f, XNACS1Base.World.WorldMax.Y, 3);
            }
        }

        [Fact]
        public void DoubleTapOpensTheRemoveMenuToSpinReturnAndRemove()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(2);
                phone.AddPart(2);
                Mover mover = Assert.Single(phone.DrawnOf<Mover>());
                Vector2 placed = mover.Center;

                // A double tap on the placed mover opens its remove menu.
                phone.DoubleTap(360, 200);
                Assert.NotNull(phone.Shown("Remove"));
                // The left button gives 45 degrees, and two taps on the right button step back 90
                // degrees to -45, so each tap turns the part by 45 degrees.
                phone.Tap(48, 400);
                Assert.Equal(45, mover.RotateAngle);
                phone.Tap(432, 400);
                phone.Tap(432, 400);
                Assert.Equal(-45, mover.RotateAngle);

                // The button at y 640 closes the menu and leaves the mover where it was placed.
                phone.Tap(240, 640);
                Assert.Null(phone.Shown("Remove"));
                Assert.Equal(placed, mover.Center);

                phone.DoubleTap(360, 200);
                // The button at y 160 removes the mover and gives its count back, so a second
                // mover can be added.
                phone.Tap(240, 160);
                Assert.False(mover.IsInAutoDrawSet());
                phone.AddPart(2);
                Assert.Single(phone.DrawnOf<Mover>());
            }
        }

        [Fact]
        public void GoDropsCoinsIntoTheBankAndStopFreezesThem()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(4);
                // The view is zoomed in before GO, and GO then turns the zoom off.
                phone.Tap(432, 40);
                phone.Tap(240, 40);
                Assert.False(FinalGame.isZoomed);
                Assert.NotNull(phone.Shown("STOP"));

                phone.Frames(30);
                Money coin = phone.DrawnOf<Money>()[0];
                // A tap on STOP freezes the coins in place; GO resumes them, and the coin's Y then
                // drops, since Y points up in the world.
                phone.Tap(240, 40);
                Vector2 frozen = coin.Center;
                phone.Frames(10);
                Assert.Equal(frozen, coin.Center);
                Assert.NotNull(phone.Shown("GO"));

                phone.Tap(240, 40);
                phone.Frames(10);
                Assert.True(coin.CenterY < frozen.Y);

                Receptacle bank = phone.DrawnOf<Receptacle>()[0];
                // Runs up to 3000 frames, ending early once the bank catches a coin.
                for (int i = 0; i < 3000 && Receptacle.CoinsCaught == 0; i++)
                {
                    phone.Frames(1);
                }
                Assert.True(Receptacle.CoinsCaught > 0);
                Assert.True(bank.Width > 10);
                Assert.Matches("cue Coin[1-4]", phone.Cues);
                // The only all-digit label is the coin counter; it drops below its start of 50 as
                // coins are spawned.
                Assert.True(int.Parse(phone.Drawn.Single(p => p.Label != null && p.Label.All(char.IsDigit)).Label) < 50);
                Assert.NotNull(phone.Shown(string.Format("00:{0:D2}", HudBar.SecondsInLevel)));
            }
        }

        [Fact]
        public void LevelEndScoresFiveSecondsAfterTheLastCoinAndATapStartsAfresh()
        {
            using (Phone phone = new Phone())
            {
                phone.StartLevel(1);
                phone.Tap(240, 40);
                while (Spawner.Coins_Used < 50)
                {
                    phone.Frames(1);
                }
                // At 60 ticks a second, five seconds is 300 frames. After 298 frames the score has
                // not appeared, and two frames later it has.
                phone.Frames(5 * 60 - 2);
                Assert.DoesNotContain("background GoldRush", phone.Cues);
                phone.Frames(2);
                Assert.Contains("background GoldRush", phone.Cues);
                // The HUD's clock ticks once more in the frame that shows the score.
                XNACS1Primitive time = phone.Drawn.Single(p => p.Label != null && p.Label.StartsWith("Time Elapsed: "));
                Assert.Contains(time.Label, new[] { HudBar.SecondsInLevel, HudBar.SecondsInLevel - 1 }.Select(s => "Time Elapsed: " + s + " seconds"));
                Assert.NotNull(phone.Shown("Coins Saved: " + Receptacle.CoinsCaught + " of 50 coins"));
                Assert.Contains(phone.Drawn, p => p.Texture == "star");

                // A tap on the score screen returns to level select and removes every coin.
                phone.Tap(240, 400);
                Assert.NotNull(phone.Shown("Level 1"));
                Assert.Empty(phone.DrawnOf<Money>());

                // Row y 288 (192 + 96 for level 2) starts a new level with GO, a fresh count of
                // 50, and a full add menu.
                phone.Tap(240, 288);
                phone.Frames(1);
                Assert.NotNull(phone.Shown("GO"));
                Assert.NotNull(phone.Shown("50"));
                phone.Tap(48, 40);
                Assert.NotNull(phone.Shown("Wood Ramp"));
            }
        }
    }
}
