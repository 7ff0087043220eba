/*
 * Launches Money coins from a spawner body, which can optionally fly back and forth between two x
 * bounds, and steps every live coin against the level's objects each tick. The state starts Idle.
 * BeginSpawning and StopSpawning switch it and tell each existing coin whether to travel. Only in
 * Spawning does Update move coins, drop flagged ones and try SpawnMoney. The budget and launch
 * counts are static, so all spawners share them, every constructor resets them, and HudBar reads
 * them through Total_Spawns and Coins_Used.
 */
using Microsoft.Xna.Framework;
using System;
using XNACS1Lib;
using System.Collections.Generic;

namespace _490final
{
    class Spawner : EnvironmentObject
    {
        public enum SpawnState { Idle,Spawning }
        protected const float kLaunchSpeed = 1f;
        /// <summary>
        /// Static and shared by every Spawner. Each constructor overwrites it, so the most recently
        /// built spawner sets the coin budget.
        /// </summary>
        protected static int num_spawns;
        protected static int num_spawned;
        /// <summary>
        /// Ticks left before the next launch. SpawnMoney counts it down and refills it to
        /// spawn_freq on each launch.
        /// </summary>
        protected int ticks_to_spawn;
        protected int spawn_freq;
        /// <summary>
        /// SpawnMoney adds one per launch and will not launch while this is 10 or more.
        /// </summary>
        public static int num_active = 0;
        protected LinkedList<Money> coins;
        /// <summary>
        /// Cleared before each coin is checked and read after all of that coin's checks; if it is
        /// true then, the coin is queued for removal.
        /// </summary>
        public static bool removeMoney;
        /// <summary>
        /// Half-width in degrees of the launch cone around 270.
        /// </summary>
        protected float theta;
        private SpawnState state;

        //necessaries for moving spawner
        private bool movingSpawner; // boolean flag for moving spawner or not
        private float travelTicks;  // indicates how many ticks will pass until drone flies the other direction
        private float unitsMovedPerTick; // indicates how many units the drone should fly for a given tick
        private XNACS1Rectangle movingArt;
        /// <param name="spawns">Amount of coins allowed to spawn</param>
        /// <param name="frequency">How many ticks between each spawn</param>
        /// <param name="rand_angle">Maximum angle from 270 that the Spawner can spawn money</param>
        public Spawner(Vector2 center, float width = 15, float height = 30, float rotation = 0, float static_friction = 0, float bounciness = 0, int spawns = 0, int frequency = 20, float rand_angle = 60, bool shouldMove = false, float leftBound = 0, float rightBound = 0)
            : base(center, width, height, rotation, static_friction, bounciness)
        {
            num_spawns = spawns;
            spawn_freq = frequency;
            num_spawned = 0;
            num_active = 0;
            // The clamp keeps the cone within 0 to 90 degrees: 120 becomes 90 and -10 becomes 0.
            theta = MathHelper.Clamp(rand_angle, 0, 90);
            state = SpawnState.Idle;
            // The countdown starts full. With frequency 20, the first 20 Spawning updates count
            // down to 0 and the 21st launches a coin.
            ticks_to_spawn = spawn_freq;
            coins = new LinkedList<Money>();

            SetTextureSpriteSheet("Spawner",3,1,0);
            UseSpriteSheet = true;
            // default frame, ie it is not animating
            SetTextureSpriteAnimationFrames(0, 0, 0, 0, 40, SpriteSheetAnimationMode.Normal);
            UseSpriteSheetAnimation = true;

            //stuff for movement
            if (!shouldMove)
            {
                movingSpawner = false;
            }
            else
            {
                movingSpawner = true;
                movingArt = new XNACS1Rectangle();
                movingArt.SetTextureSpriteSheet("spawnerHelicopter", 1, 3, 0);
                movingArt.UseSpriteSheet = true;
                movingArt.SetTextureSpriteAnimationFrames(0, 0, 0, 2, 7, SpriteSheetAnimationMode.Normal);
                movingArt.UseSpriteSheetAnimation = true;
                movingArt.Width = 120;
                movingArt.Height = 60;
                TopOfAutoDrawSet();
                travelTicks = XNACS1Base.World.TicksInASecond * 10; // each crossing takes 10 seconds
                // Example: bounds 0 and 300 at 60 ticks a second give 600 ticks and 0.5 units per
                // tick, so one crossing covers exactly the span.
                unitsMovedPerTick = (rightBound - leftBound) / travelTicks;
                VelocityDirection = new Vector2(-1, 0);
                CenterX = rightBound; // initial movement so the first crossing is crossing to the left
                // The helicopter art copies the centre only here; after this, Update moves just
                // its X.
                movingArt.Center = Center;
            }
        }
        /// <summary>
        /// Total amount of money when the level starts
        /// </summary>
        public static int Total_Spawns
        {
            get { return num_spawns; }
            set { num_spawns = value; }
        }

        public static int Coins_Used
        {
            get { return num_spawned; }
        }

        public float Theta { get { return theta; } set { theta = value; } }
        public SpawnState State{get{ return state;}}
        /// <summary>
        /// Sets ShouldTravel on coins already launched, so after a stop and a start the same coins
        /// carry on instead of being replaced.
        /// </summary>
        public void BeginSpawning() { state = SpawnState.Spawning;
            foreach (Money q in coins) { q.ShouldTravel = true; }
        }
        public void StopSpawning() { state = SpawnState.Idle;
            foreach (Money q in coins) { q.ShouldTravel = false; }
        }
        public void Update(ref Receptacle levelReceptacle, ref LinkedList<EnvironmentObject> environmentObjectList, ref LinkedList<MachineComponent> machineComponentList)
        {
            // Movement runs in both states, so a moving spawner keeps flying while Idle.
            if (movingSpawner) // move a little bit in the velocity direction
            {
                movingArt.CenterX = CenterX = CenterX + VelocityDirection.X * unitsMovedPerTick;
                travelTicks--;
                // Flipping after each full count shuttles the spawner between rightBound and
                // leftBound.
                if (travelTicks <= 0) // flip the velocity direction and reset the travelTicks
                {
                    VelocityDirection *= -1;
                    travelTicks = XNACS1Base.World.TicksInASecond * 10;
                }
            }




            switch (state)
            {
                case SpawnState.Idle:
                    SetTextureSpriteAnimationFrames(0, 0, 0, 0, 40, SpriteSheetAnimationMode.Normal);
                    UseSpriteSheetAnimation = true;
                    break;
                case SpawnState.Spawning:
                    // Flagged coins are gathered during the loop and removed afterwards, because
                    // removing from coins while foreach enumerates it would throw
                    // InvalidOperationException.
                    LinkedList<Money> removed_coins = new LinkedList<Money>();
                    foreach (Money coin in coins)
                    {
                        removeMoney = false;
                        foreach (EnvironmentObject obj in environmentObjectList)
                        {
                            // Each coin is checked against every environment object, then every
                            // non-null machine component, then moved, then checked against the
                            // receptacle; removeMoney is read only after all of these.
                            obj.UpdateAgainst(coin);
                        }
                        foreach (MachineComponent machine in machineComponentList)
                        {
                            if (machine != null) machine.UpdateAgainst(coin);
                        }
                        coin.Update();
                        // Updates against level receptacle
                        levelReceptacle.UpdateAgainst(coin);

                        if (removeMoney)
                        {
                            removed_coins.AddLast(coin);
                        }
                        // Removal of moneys    
                    }
                    while (removed_coins.Count > 0)
                    {
                        LinkedListNode<Money> money = removed_coins.First;
                        removed_coins.RemoveFirst();
                        coins.Remove(money.Value); // removes the money node from the coins list
                        money.Value.collected();
                        money.Value = null;
                    }
                    // The launch is tried after the updates, so a new coin is first moved on the
                    // next tick.
                    SpawnMoney();
                    break;
                default:break;
            }
        }
        /// <summary>
        /// A coin leaves only when the countdown has reached zero, fewer than 10 coins are counted
        /// active, and the budget is not spent. Otherwise the countdown keeps falling, past zero if
        /// a cap blocks, so the next coin goes out on the first update the caps allow.
        /// </summary>
        public virtual void SpawnMoney()
        {
            if (ticks_to_spawn <= 0 && num_active < 10 && num_spawned < num_spawns)
            {
                SetTextureSpriteAnimationFrames(2, 0, 2, 0, 40, SpriteSheetAnimationMode.Normal);
                UseSpriteSheetAnimation = true;
                ticks_to_spawn = spawn_freq;
                Money new_coin = new Money(Center, 5f, 5f);
                Vector2 front = FrontDirection;
                Vector2 normal = NormalDirection;
                // The degree angle, 270 plus a random offset within ±theta, is converted to
                // radians. At exactly 270, cos is 0 and sin is -1, so the coin heads along
                // -NormalDirection; with theta 60 it can aim anywhere from 210 to 330 degrees in
                // the front/normal frame.
                float spawnAngle = (270f + XNACS1Base.RandomFloat(-theta,theta)) * (float)Math.PI / 180f;
                float a = (float)Math.Cos(spawnAngle);
                float b = (float)Math.Sin(spawnAngle);
                Vector2 direction = a * front + b * normal;

                new_coin.Velocity = kLaunchSpeed * direction;
                new_coin.GetMoving();
                coins.AddLast(new_coin);
                num_active++;
                num_spawned++;
            }
            else
            {
                ticks_to_spawn--;
                // Shows the wind-up frame once a quarter of the interval has passed, but only
                // while coins remain: with frequency 20 that is from countdown 14 down. Otherwise
                // it shows the resting frame.
                if (ticks_to_spawn < spawn_freq * .75f && num_spawned < num_spawns)
                {
                    SetTextureSpriteAnimationFrames(1, 0, 1, 0, 40, SpriteSheetAnimationMode.Normal);
                    UseSpriteSheetAnimation = true;
                }
                else
                {
                    SetTextureSpriteAnimationFrames(0, 0, 0, 0, 40, SpriteSheetAnimationMode.Normal);
                    UseSpriteSheetAnimation = true;
                }
            }
        }
        /// <summary>
        /// Stops and undraws every coin still held, then empties the list; the static counters are
        /// left as they are.
        /// </summary>
        public void Unload()
        {
            foreach (Money coin in coins)
            {
                coin.ShouldTravel = false;
                coin.RemoveFromAutoDrawSet();
            }
            coins.Clear();
        }

    }
}
