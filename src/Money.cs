using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _490final
{
    /// <summary>
    /// A falling coin. It moves through Hidden, then Moving, then Dying, then back to Hidden. A
    /// component can take it over by setting it to BeingControlled.
    /// </summary>
    class Money : XNACS1Lib.XNACS1Circle
    {
        // object.Physics Type
        //-----------------------------------------------------
        protected float mass;  

        // current state of ball.
        //  --> Hidden, BeingControlled (in hand), Moving, Dying
        //-----------------------------------------------------
        protected enum BallState { Hidden, BeingControlled, Moving, Dying }; 
        protected BallState state;

        // object.References for relationships; these are
        //  useful for handling special cases of ownership-of-ball handoff
        //------------------------------------------------------------------
        protected MachineComponent owner;  

        // An cbject.Physics Type Extension
        //---------------------------------------------------------
        protected int lifetime;    // how long ball will be in play
        protected int ticks_to_die;

        // Graphics objects for the poofs that appear
        //when a ball dies
        //-----------------------------------------------------------------
        protected XNACS1Lib.XNACS1Rectangle[] poofs;
        public Money(Vector2 center, float radius = 5, float weight = 1)
            : base(center, radius)
        {
            owner = null;
            mass = weight;
            state = BallState.Hidden;
            RotateAngle = XNACS1Lib.XNACS1Base.RandomFloat(0, 360);
            // The coin lives for 10 seconds of ticks plus up to 200 extra ticks. The random extra
            // keeps coins from a batch from dying on the same tick.
            lifetime = XNACS1Lib.XNACS1Base.World.TicksInASecond * 10 + XNACS1Lib.XNACS1Base.RandomInt(0, 200);

            //setting the texture 
            int randNum = XNACS1Lib.XNACS1Base.RandomInt(1, 100);
            // Rolls above 90 give gold and rolls above 35 give silver. Everything else gives
            // copper.
            if (randNum > 90)
            {
                Texture = "goldcoin";
            }
            else if (randNum > 35)
            {
                Texture = "silvercoin";
            }
            else
            {
                Texture = "coppercoin";
            }

            if (FinalGame.kelvinMode) //for fun
            {
                Texture = "KelvinHead";
            }

        }

        public virtual void Update()
        {
            switch (state)
            {
                case BallState.Moving:
                    {
                        ticks_to_die--;                       
                            //we're moving the display to be consistent     
                            //classic falling motion (with some reversed signs)
                            //  just simple manual manipulation of ball physics

                        float omega = VelocityX / Radius * 180 / 3.14159F; //converting velocity to degrees
                        RotateAngle -= omega; //applying rotation

                        VelocityY += -1 * WorldPhysics.Gravity;     //ball falls when falling ;-)
                        if (ticks_to_die <= 0)
                        {
                            state = BallState.Dying;
                            // The poof plays for 40 ticks before the coin goes back to Hidden.
                            ticks_to_die = 40;
                            this.RemoveFromAutoDrawSet();
                            // There are 9 slots. Eight hold clouds fanned out 45 degrees apart
                            // from a random starting angle, and the last holds a poof slightly
                            // larger than the coin.
                            poofs = new XNACS1Lib.XNACS1Rectangle[9];
                            float angle = XNACS1Lib.XNACS1Base.RandomFloat(-45.0f, 0.0f);
                            for (int i = 0; i < poofs.Length - 1; i++)
                            {
                                float size = XNACS1Lib.XNACS1Base.RandomFloat(3.0f, 7.0f);
                                poofs[i] = new XNACS1Lib.XNACS1Rectangle(Center, size, size, "poofCloud");
                                poofs[i].RotateAngle = XNACS1Lib.XNACS1Base.RandomFloat(0, 360);
                                angle += 45;
                                poofs[i].VelocityDirection = new Vector2( // cannot chain dectractions in a single method
                                    (float)Math.Cos(MathHelper.ToRadians(angle)),              // because method calls use return by reference for types (e.g. classes)
                                    (float)Math.Sin(MathHelper.ToRadians(angle)));
                                poofs[i].Speed = XNACS1Lib.XNACS1Base.RandomFloat(.25f, .5f);
                            }
                            poofs[poofs.Length - 1] = new XNACS1Lib.XNACS1Rectangle(Center, SizeX + 1, SizeY + 1, "poof");
                        }
                        break;
                        
                    }
                case BallState.Dying :
                    {
                        ticks_to_die--;
                        for(int i = 0; i < poofs.Length - 1;i++)
                        {
                            poofs[i].Center += poofs[i].VelocityDirection * poofs[i].Speed;
                            // Grows 0.5% per tick, which comes to about 22% over the 40 ticks.
                            poofs[i].Height *= 1.005f;
                            poofs[i].Width *= 1.005f;
                        }
                        poofs[poofs.Length-1].Height *= 1.005f;
                        poofs[poofs.Length - 1].Width *= 1.005f;
                        if (ticks_to_die <= 0)
                        {
                            state = BallState.Hidden;
                            for (int i = 0; i < poofs.Length; i++)
                            {
                                poofs[i].RemoveFromAutoDrawSet();
                                poofs[i] = null;
                            }
                            // Sets a flag on the Spawner, not on this coin. The Spawner then
                            // removes the finished coin.
                            Spawner.removeMoney = true; //so the spawner removes the ball and cleans it up
                        }     
                        break;
                    }
                default:
                    {
                        // Hidden and BeingControlled coins do not move here. The owning component
                        // moves a controlled coin.
                        return;
                    }
            }
        }

        // Methods to Ball-physics combination (or lack thereof)
        //------------------------------------------------------
        public void GetMoving()
        {
            this.AddToAutoDrawSet();

            ShouldTravel = true; //flag to allow the object to move
            state = BallState.Moving; //set the correct state
            // Each launch restarts the full lifetime.
            ticks_to_die = lifetime; //set the ball's life time
            owner = null; //clear the owner
        }

        public void RestingOnSolid(RectangleWithPhysics block)
        {
            
        }
        //Methods for the coin and its owner to talk
        //-------------------------------------
        
        public void collected()
        {
            state = BallState.Hidden; //hide the coin
            this.RemoveFromAutoDrawSet(); //hide the coin
            // Lowers the live count here, so call this only once for each coin that was caught.
            _490final.Spawner.num_active--; //decrement spawner's count of live spawns
        }

        public bool amIControlled()
        {
            if (state == BallState.BeingControlled)
                return true;
            else
                return false;
        }


        public void setNewOwner(MachineComponent newOwner)
        {
            state = BallState.BeingControlled;
            // Stops the library from moving the coin while a component holds it.
            ShouldTravel = false;
            owner = newOwner;
        }



        public bool amIYourOwner(MachineComponent askingComponent)
        {
            if (owner == askingComponent)
                return true;
            else
                return false;
        }

    }
}
