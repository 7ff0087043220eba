/*
 * These xUnit tests build the game's classes directly and check the rules they follow. They cover
 * part stock per level, level-end star ratings, how walls, repulsors and fans change a coin's
 * speed, piggy-bank catches, cannon and mover control of coins, the level-three portal, spawner
 * limits, coin lifetime and tap selection. Many assertions count sprites in the shared static
 * auto-draw set. Others read static counters such as Receptacle.CoinsCaught and
 * Spawner.removeMoney, so each test first sets the state it depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using Xunit;

namespace _490final.Tests
{
    /// <summary>
    /// The rules the jobs rest on, built straight from the game's classes in a 100-unit-wide world.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this reset runs before each one. Without
        /// it, sprites left by earlier tests would change the counts that later tests take from the
        /// draw set.
        /// </summary>
        public RuleTests()
        {
            XNACS1Primitive.autoDrawSet.Clear();
            XNACS1Base.World.SetWorldCoordinate(Vector2.Zero, 100);
        }

        /// <summary>
        /// The velocity is assigned after GetMoving, so the coin starts the rule under test with
        /// exactly the given speed. Every coin is built with size 5.
        /// </summary>
        static Money FlyingCoin(float x, float y, float vx = 0, float vy = 0)
        {
            Money coin = new Money(new Vector2(x, y), 5);
            coin.GetMoving();
            coin.Velocity = new Vector2(vx, vy);
            return coin;
        }

        internal static void AssertNear(Vector2 expected, Vector2 actual)
        {
            // A 0.001 tolerance on the distance lets float results such as 4 / 3 compare equal to
            // the expected values.
            Assert.True(Vector2.Distance(expected, actual) < 0.001f, "expected " + expected + ", was " + actual);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void EachLevelGivesARemovedPartsCountBack(int levelNumber)
        {
            Level level = new Level(100, "background", levelNumber);
            level.InitializeLevel();
            // The counts are cloned so that the snapshot cannot follow later changes made through
            // ComponentCounts.
            int[] counts = (int[])level.ComponentCounts.Clone();
            Type[] parts = { typeof(WoodRamp), typeof(MetalRamp), typeof(Mover), typeof(Cannon), typeof(Fan) };

            for (int button = 0; button < parts.Length; button++)
            {
                MachineComponent part = level.getNewComponent(button);
                Assert.IsType(parts[button], part);
                Assert.Equal(counts[button] - 1, level.ComponentCounts[button]);
                level.incrementComponentCount(part.myComponentType());
                Assert.Equal(counts, level.ComponentCounts);
            }
        }

        [Fact]
        public void AnExhaustedPartCancelOrNoButtonPlacesNothing()
        {
            Level level = new Level(100, "background", 0);
            level.InitializeLevel();
            // Level 0 stocks one cannon, on button 3, so the first request succeeds.
            Assert.NotNull(level.getNewComponent(3));

            // After that, the empty slot returns null, and so do button 5 and button -1. The
            // counts end as 1,1,1,0,1,0, so the sixth slot is never stocked.
            Assert.Null(level.getNewComponent(3));
            Assert.Null(level.getNewComponent(5));
            Assert.Null(level.getNewComponent(-1));
            Assert.Equal(new[] { 1, 1, 1, 0, 1, 0 }, level.ComponentCounts);
        }

        /// <summary>
        /// Time stars need at most 90..210 s, coin stars more than 0..80 % caught (each worth two
        /// points), score stars more than 0, 3, .. 12 of the 15 points; the 5th time star and the
        /// 1st coin star always show.
        /// </summary>
        [Theory]
        [InlineData(100, 30, 4, 3, 4)]
        [InlineData(300, 0, 1, 1, 0)]
        public void LevelEndRatesTimeCoinsAndTotal(int seconds, int caught, int timeStars, int coinStars, int scoreStars)
        {
            LevelEnd levelEnd = new LevelEnd();
            HudBar hud = new HudBar(480, 800);
            // The HUD clock advances one tick per Update, so seconds times TicksInASecond ticks
            // brings it to the given time.
            for (int tick = 0; tick < seconds * XNACS1Base.World.TicksInASecond; tick++)
            {
                hud.Update();
            }
            // With 50 spawns in total, catching 30 coins is 60 %. That beats the 0, 20 and 40 %
            // thresholds, for 3 coin stars and 6 points.
            Spawner.Total_Spawns = 50;
            Receptacle bank = new Receptacle(new Vector2(50, 20), 10, 10);
            for (int i = 0; i < caught; i++)
            {
                // A coin placed at the bank's centre counts as caught.
                bank.UpdateAgainst(FlyingCoin(50, 20));
            }

            // In the first row, 100 s is within the 120, 150, 180 and 210 s limits, for 4 time
            // points. With the 6 coin points that makes 10, which beats 0, 3, 6 and 9, giving 4
            // score stars. In the second row, the two always-shown stars give no points, so the
            // total is 0 and no score star shows.
            levelEnd.Show();

            float height = XNACS1Base.World.WorldDimension.Y;
            // Stars are told apart only by their height, at 0.6, 0.45 and 0.15 of the world
            // height.
            Func<float, int> starsInRow = row => XNACS1Primitive.autoDrawSet.Count(p => p.Texture == "star" && Math.Abs(p.CenterY - row * height) < 0.01f);
            Assert.Equal(timeStars, starsInRow(0.6f));
            Assert.Equal(coinStars, starsInRow(0.45f));
            Assert.Equal(scoreStars, starsInRow(0.15f));
        }

        [Fact]
        public void AWallPushesACoinOutAlongTheShallowerAxisAndSplitsItsSpeed()
        {
            // bounce 0.5 keeps half the speed into the wall, friction 0.25 takes a quarter along it.
            Wall wall = new Wall(new Vector2(50, 50), 40, 10, 0, 0.5f, 0.25f);

            Money onTop = FlyingCoin(50, 58, 2, -4);
            wall.UpdateAgainst(onTop);
            // The coin's offset is (0, 8) against combined half-extents of 25 by 10, so the y
            // overlap of 2 is the shallower one. The coin is pushed up to 10 times 1.001 above the
            // wall's centre.
            AssertNear(new Vector2(50, 50 + 10 * 1.001f), onTop.Center);
            // Vertically, the speed after gravity is flipped and halved. The sideways speed of 2
            // loses a quarter and becomes 1.5.
            AssertNear(new Vector2(2 * 0.75f, (4 - WorldPhysics.Gravity) * 0.5f), onTop.Velocity);

            Money atSide = FlyingCoin(72, 51, -3, 0);
            wall.UpdateAgainst(atSide);
            // Here the offset is (22, 1), so the x overlap of 3 is shallower than the y overlap of
            // 9. The coin is pushed out sideways to 25.025 from the centre.
            AssertNear(new Vector2(50 + 25 * 1.001f, 51), atSide.Center);
            // The speed of -3 into the side comes back as 2.25, and the vertical speed stays 0.
            AssertNear(new Vector2(3 * 0.75f, 0), atSide.Velocity);

            Money clear = FlyingCoin(50, 70, 1, -1);
            wall.UpdateAgainst(clear);
            // A coin 20 above the centre, against the combined half-height of 10, does not overlap
            // and is left where it is.
            Assert.Equal(new Vector2(50, 70), clear.Center);
        }

        [Fact]
        public void AWallPushesAMovingBlockOutAndTurnsItsSpeedBack()
        {
            Wall wall = new Wall(new Vector2(50, 50), 40, 10, 0, 0.5f, 0.25f);

            XNACS1Rectangle onTop = new XNACS1Rectangle(new Vector2(50, 56), 4, 4);
            onTop.Velocity = new Vector2(1, -3);
            wall.UpdateAgainst(onTop);
            // A 4-by-4 block meets the wall at half-heights of 2 plus 5, so it ends 7 above the
            // centre, with no 1.001 margin.
            AssertNear(new Vector2(50, 57), onTop.Center);
            // A block's speed is flipped without the wall's bounce or friction: -3 becomes 3 after
            // gravity, and the sideways 1 stays 1.
            AssertNear(new Vector2(1, 3 - WorldPhysics.Gravity), onTop.Velocity);

            XNACS1Rectangle atSide = new XNACS1Rectangle(new Vector2(71, 51), 4, 4);
            atSide.Velocity = new Vector2(-2, 0);
            wall.UpdateAgainst(atSide);
            // The side case gives 20 plus 2, so the block sits at 72 and its speed of -2 turns
            // into 2.
            AssertNear(new Vector2(72, 51), atSide.Center);
            AssertNear(new Vector2(2, 0), atSide.Velocity);
        }

        [Fact]
        public void ARepulsorAddsAPushAwayFromItsCentreToACoinsSpeed()
        {
            Repulsor repulsor = new Repulsor(new Vector2(50, 50));
            // The coin's offset from the repulsor is (2, 3).
            Money coin = FlyingCoin(52, 53, 1, -2);

            repulsor.UpdateAgainst(coin);

            // The push along each axis is the force over the coin's offset on it: 4 / 2 and 4 / 3.
            AssertNear(new Vector2(1 + 4 / 2f, -2 + 4 / 3f), coin.Velocity);
        }

        [Fact]
        public void ThePiggyBankCountsAndGrowsOnlyForDrawnCoins()
        {
            TextWriter standardOut = Console.Out;
            StringWriter cues = new StringWriter();
            // A catch writes a cue line to standard output. It is captured here, and the finally
            // block puts the console back for the tests that follow.
            Console.SetOut(cues);
            try
            {
                Receptacle bank = new Receptacle(new Vector2(50, 20), 10, 10);
                // The flag is cleared first, so the assert below can only pass if the catch set
                // it.
                Spawner.removeMoney = false;
                bank.UpdateAgainst(FlyingCoin(52, 24));

                Assert.Equal(1, Receptacle.CoinsCaught);
                Assert.True(Spawner.removeMoney);
                // One catch grows the 10-by-10 bank to 10.12.
                AssertNear(new Vector2(10.12f), bank.Size);
                // The bottom edge stays at 20 minus 5, so the bank grows upward.
                Assert.Equal(15, bank.CenterY - bank.Height / 2, 3);
                Assert.Matches("^cue Coin[1-4]$", cues.ToString().Trim());

                // A coin that is no longer in the draw set is not counted, and neither is a coin
                // 20 above the bank.
                Money gone = FlyingCoin(50, 20);
                gone.RemoveFromAutoDrawSet();
                bank.UpdateAgainst(gone);
                bank.UpdateAgainst(FlyingCoin(50, 40));
                Assert.Equal(1, Receptacle.CoinsCaught);
            }
            finally
            {
                Console.SetOut(standardOut);
            }
        }

        [Fact]
        public void ACannonHoldsACoinAtItsHoleForHalfASecondThenShootsItAndShrinksBack()
        {
            Cannon cannon = new Cannon(new Vector2(50, 50));
            cannon.Update();
            Money far = FlyingCoin(50, 80);
            Money coin = FlyingCoin(57, 51, 1, -1);

            // A coin 30 above the cannon is ignored. The coin at (57, 51) is claimed and held in
            // place.
            cannon.UpdateAgainst(far);
            Assert.False(far.amIControlled());
            cannon.UpdateAgainst(coin);
            Assert.True(coin.amIYourOwner(cannon));
            Assert.False(coin.ShouldTravel);

            // Ticks 1 through half a second minus one keep the coin held. The call at 203 is the
            // half-second tick that fires it.
            for (int tick = 1; tick < XNACS1Base.World.TicksInASecond / 2; tick++)
            {
                cannon.UpdateAgainst(coin);
            }
            Assert.True(coin.amIControlled());
            cannon.UpdateAgainst(coin);
            Assert.False(coin.amIControlled());
            Assert.True(coin.ShouldTravel);
            // The shot leaves at speed 4, aimed between 0 and 12.5 degrees above the horizontal.
            // The cannon is wider than its resting 20 just after firing.
            Assert.Equal(4, coin.Velocity.Length(), 3);
            Assert.InRange(MathHelper.ToDegrees((float)Math.Atan2(coin.VelocityY, coin.VelocityX)), 0, 12.5f);
            Assert.True(cannon.Width > 20);

            // A quarter second of updates brings the cannon back to its resting width of 20.
            for (int tick = 0; tick < XNACS1Base.World.TicksInASecond / 4; tick++)
            {
                cannon.Update();
            }
            Assert.Equal(20, cannon.Width);
        }

        [Fact]
        public void AMoverClaimsACoinInsideItLiftsItAndLaunchesItPastItsTop()
        {
            Mover mover = new Mover(new Vector2(50, 50));
            Money outside = FlyingCoin(60, 40);
            Money coin = FlyingCoin(51, 40);

            // The coin at (60, 40) is outside the mover and is ignored. The coin at (51, 40) is
            // claimed.
            mover.UpdateAgainst(outside);
            Assert.False(outside.amIControlled());
            mover.UpdateAgainst(coin);
            Assert.True(coin.amIYourOwner(mover));

            mover.UpdateAgainst(coin);
            // Each tick lifts the coin by 0.4 without moving it sideways.
            AssertNear(new Vector2(51, 40.4f), coin.Center);
            // The 100-tick cap makes a coin that is never released fail the test instead of
            // hanging it. At 0.4 per tick, the rise to about 75 takes roughly 87 ticks.
            for (int tick = 0; tick < 100 && coin.amIControlled(); tick++)
            {
                mover.UpdateAgainst(coin);
            }
            Assert.False(coin.amIControlled());
            Assert.InRange(coin.CenterY, 75, 76);
            Assert.Equal(2, coin.Velocity.Length(), 3);
            // The coin is released at speed 2, within 12.5 degrees of straight up.
            Assert.InRange(MathHelper.ToDegrees((float)Math.Atan2(coin.VelocityY, coin.VelocityX)), 77.5f, 102.5f);
        }

        [Theory]
        [InlineData(60, 52, true)]
        [InlineData(60, 62, false)]
        [InlineData(40, 50, false)]
        [InlineData(100, 50, true)]
        [InlineData(110, 50, false)]
        public void AFanBlowsOnlyCoinsInsideTheConeInFrontOfIt(float x, float y, bool blown)
        {
            Fan fan = new Fan(new Vector2(50, 50));
            Money coin = FlyingCoin(x, y, 0, -1);

            fan.UpdateAgainst(coin);

            // A blown coin gains 4.2 divided by its distance from the fan along x. At (100, 50)
            // that is 4.2 / 50 = 0.084. Its vertical speed is left alone. Of the cases, (60, 62)
            // is outside the cone, (40, 50) is behind the fan and (110, 50) is too far away.
            Vector2 expected = blown ? new Vector2(4.2f / Vector2.Distance(coin.Center, fan.Center), -1) : new Vector2(0, -1);
            AssertNear(expected, coin.Velocity);
        }

        [Fact]
        public void InLevelThreeACoinFallingOntoAPortalLeavesAtItsExitBelowTheShelf()
        {
            Level level = new Level(200, "background", 2);
            level.InitializeLevel();
            Spawner spawner = XNACS1Primitive.autoDrawSet.OfType<Spawner>().Single();
            // Setting the angle to 0 and moving the spawner to x 170 makes its coins fall onto the
            // portal. ToggleSpawner then starts the spawning.
            spawner.Theta = 0;
            spawner.CenterX = 170;
            level.levelActorMgr.ToggleSpawner();

            Money coin = null;
            for (int tick = 0; tick < 600 && coin == null; tick++)
            {
                level.levelActorMgr.Update();
                XNACS1Base.MoveTravellingPrimitives();
                // The loop stops at the first coin found below 148, or after 600 ticks.
                coin = XNACS1Primitive.autoDrawSet.OfType<Money>().FirstOrDefault(c => c.CenterY < 148);
            }
            Assert.NotNull(coin);
            Assert.InRange(coin.CenterX, 24.99f, 25.01f);
            Assert.InRange(coin.CenterY, 90, 100);
        }

        [Fact]
        public void TheSpawnerKeepsTenCoinsLiveAndStopsAtItsTotal()
        {
            Spawner spawner = new Spawner(new Vector2(50, 120), spawns: 12, frequency: 1);
            // The bank sits far below the spawner, so for the first 60 ticks no coin is caught.
            Receptacle bank = new Receptacle(new Vector2(50, -500), 10, 10);
            LinkedList<EnvironmentObject> scenery = new LinkedList<EnvironmentObject>();
            LinkedList<MachineComponent> parts = new LinkedList<MachineComponent>();
            spawner.BeginSpawning();

            for (int tick = 0; tick < 60; tick++)
            {
                spawner.Update(ref bank, ref scenery, ref parts);
            }
            // After 60 ticks at frequency 1, only 10 coins are in play even though 12 are allowed.
            Assert.Equal(10, Spawner.Coins_Used);
            Assert.Equal(10, XNACS1Primitive.autoDrawSet.OfType<Money>().Count());

            // The bank now sits on the spawner and takes each coin as it comes out.
            bank.Center = spawner.Center;
            TextWriter standardOut = Console.Out;
            // Output is muted because each catch writes a cue line.
            Console.SetOut(TextWriter.Null);
            for (int tick = 0; tick < 60; tick++)
            {
                spawner.Update(ref bank, ref scenery, ref parts);
            }
            Console.SetOut(standardOut);
            // Once caught coins free their places, the last 2 coins come out, and then the spawner
            // stops at its total of 12.
            Assert.Equal(12, Spawner.Coins_Used);
            Assert.Equal(12, Receptacle.CoinsCaught);
        }

        [Fact]
        public void ACoinPoofsAfterItsLifetimeAndIsHandedBackToTheSpawner()
        {
            Money coin = FlyingCoin(50, 50);
            Spawner.removeMoney = false;
            int ticks = 0;
            while (coin.IsInAutoDrawSet())
            {
                // The coin's own Update counts down its lifetime and then replaces the coin with
                // poof sprites.
                coin.Update();
                ticks++;
            }
            // The coin leaves between 10 seconds and 10 seconds plus 200 ticks, and 9 cloud
            // sprites are left behind.
            Assert.InRange(ticks, 10 * XNACS1Base.World.TicksInASecond, 10 * XNACS1Base.World.TicksInASecond + 200);
            Assert.Equal(9, XNACS1Primitive.autoDrawSet.Count(p => p.Texture == "poofCloud" || p.Texture == "poof"));

            // Updating the removed coin keeps the poof running. After 40 more ticks the clouds are
            // gone and the spawner has been told to take the coin back.
            for (int tick = 0; tick < 40; tick++)
            {
                coin.Update();
            }
            Assert.True(Spawner.removeMoney);
            Assert.Empty(XNACS1Primitive.autoDrawSet);
        }

        [Fact]
        public void TheLastPartUnderTheFingerIsSelectedAndRemovedWithItsPieces()
        {
            new HudBar(480, 800);
            // The HUD is built first, and then the draw set is cleared so that its sprites don't
            // block the empty check at the end.
            XNACS1Primitive.autoDrawSet.Clear();
            ActorManager actors = new ActorManager(100, 150, 0);
            WoodRamp ramp = new WoodRamp(new Vector2(50, 50));
            Cannon cannon = new Cannon(new Vector2(52, 50));
            cannon.Update();
            actors.AddComponent(cannon);
            actors.AddComponent(ramp);
            // At 480 pixels for 100 units, a unit is 4.8 pixels, and y is flipped from the
            // 800-pixel height. So world point (51, 50) becomes (244.8, 560).
            Vector2 finger = new Vector2(51 * 4.8f, 800 - 50 * 4.8f);

            actors.HandleSingleTap(finger);
            // The ramp overlaps the cannon, but it was added last, so it is the one picked.
            Assert.Same(ramp, actors.CurrentComponent);
            // A tap on empty space clears the selection.
            actors.HandleSingleTap(new Vector2(20, 700));
            Assert.Null(actors.CurrentComponent);

            actors.HandleSingleTap(finger + new Vector2(4.8f, 0));
            Assert.Same(ramp, actors.CurrentComponent);
            actors.RemoveCurrentComponent();
            actors.HandleSingleTap(finger);
            Assert.Same(cannon, actors.CurrentComponent);
            // Removing the cannon returns its type and takes all of its sprites out of the draw
            // set. With nothing selected, the next removal returns none.
            Assert.Equal(ComponentType.cannon, actors.RemoveCurrentComponent());
            Assert.Empty(XNACS1Primitive.autoDrawSet);
            Assert.Equal(ComponentType.none, actors.RemoveCurrentComponent());
        }
    }
}
