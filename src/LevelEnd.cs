/*
 * Builds an end-of-level results screen: a black full-screen backdrop, a heading, labels, and rows
 * of five star sprites for time, coins and total score, all hidden at construction. Show reads the
 * static level results and lays the rows out top-down. Time stars add one each and coin stars add
 * two each to a tally, and that tally decides how many total-score stars appear. Hide takes every
 * element back out of the draw set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace _490final
{
    class LevelEnd
    {
        private XNACS1Lib.XNACS1Rectangle levelEnded;
        private XNACS1Lib.XNACS1Rectangle mainLabel;
        private XNACS1Lib.XNACS1Rectangle timeLabel;
        private XNACS1Lib.XNACS1Rectangle coinLabel;
        private XNACS1Lib.XNACS1Rectangle componentLabel;
        private XNACS1Lib.XNACS1Rectangle scoreLabel;
        /// <summary>
        /// Each row holds exactly five stars; Show's loops and the fixed indexes 0 and 4 rely on
        /// that length.
        /// </summary>
        private XNACS1Lib.XNACS1Rectangle[] timeStars;
        private XNACS1Lib.XNACS1Rectangle[] coinStars;
        private XNACS1Lib.XNACS1Rectangle[] componentStars;
        private XNACS1Lib.XNACS1Rectangle[] finalScoreStars;

        
        /// <summary>
        /// Every star is created at (-20, -20) with size 10 and only gets its real position in
        /// Show.
        /// </summary>
        public LevelEnd()
        {
            levelEnded = new XNACS1Lib.XNACS1Rectangle(XNACS1Lib.XNACS1Base.World.WorldDimension / 2,
                XNACS1Lib.XNACS1Base.World.WorldDimension.X,
                XNACS1Lib.XNACS1Base.World.WorldDimension.Y);
            levelEnded.Color = Color.Black;

            mainLabel = new XNACS1Lib.XNACS1Rectangle();
            mainLabel.Color = Color.Black;
            mainLabel.LabelColor = Color.White;

            timeLabel = new XNACS1Lib.XNACS1Rectangle();
            timeLabel.Label = "Time Elapsed:";
            timeLabel.Color = Color.Black;
            timeLabel.LabelColor = Color.White;

            coinLabel = new XNACS1Lib.XNACS1Rectangle();
            coinLabel.Label = "Coins Saved:";
            coinLabel.Color = Color.Black;
            coinLabel.LabelColor = Color.White;

            componentLabel = new XNACS1Lib.XNACS1Rectangle();
            componentLabel.Label = "Components Used:";
            componentLabel.Color = Color.Black;
            componentLabel.LabelColor = Color.White;

            scoreLabel = new XNACS1Lib.XNACS1Rectangle();
            scoreLabel.Label = "TOTAL SCORE:";
            scoreLabel.Color = Color.Black;
            scoreLabel.LabelColor = Color.White;

            timeStars = new XNACS1Lib.XNACS1Rectangle[5];
            timeStars[0] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            timeStars[1] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            timeStars[2] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            timeStars[3] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            timeStars[4] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");

            coinStars = new XNACS1Lib.XNACS1Rectangle[5];
            coinStars[0] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            coinStars[1] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            coinStars[2] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            coinStars[3] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            coinStars[4] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");

            componentStars = new XNACS1Lib.XNACS1Rectangle[5];
            componentStars[0] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            componentStars[1] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            componentStars[2] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            componentStars[3] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            componentStars[4] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");

            finalScoreStars = new XNACS1Lib.XNACS1Rectangle[5];
            finalScoreStars[0] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            finalScoreStars[1] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            finalScoreStars[2] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            finalScoreStars[3] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            finalScoreStars[4] = new XNACS1Lib.XNACS1Rectangle(new Vector2(-20, -20), 10, 10, "star");
            // Starts hidden, so nothing appears until Show is called.
            Hide();
        }
        public void Show()
        {
            int numStars = 0;
            // The static level results are read once at the start of Show, so they must be final
            // before it is called.
            int timeInLevelState = _490final.HudBar.SecondsInLevel;
            // Held as a float so it can be compared against fractions in the coin-star test and
            // formatted with N0.
            float totalCoinsState = _490final.Spawner.Total_Spawns;
            int coinsCaughtState = _490final.Receptacle.CoinsCaught;

                        
            //floats to help with positioning
            float wd_x = XNACS1Lib.XNACS1Base.World.WorldDimension.X;
            float wd_y = XNACS1Lib.XNACS1Base.World.WorldDimension.Y;
            float horizontalSpace = .8f * wd_x;
            // Rows start at 0.6 of world height, and each label sits 10 units above its stars. For
            // a world 60 tall, the time row is at 36 and its label at 46.
            float verticalSpace = .6f * wd_y;
            float verticalOffsetPercent = .15f;
            float verticalOffsetDistance = 10; //offset from stars to label

            //Setup Level Ended Rectangle
            levelEnded.Width = XNACS1Lib.XNACS1Base.World.WorldDimension.X;
            levelEnded.Height = XNACS1Lib.XNACS1Base.World.WorldDimension.Y;
            levelEnded.Center = XNACS1Lib.XNACS1Base.World.WorldDimension / 2;
            levelEnded.AddToAutoDrawSet();
            // The backdrop is raised to the top so it covers the level. The heading and stars are
            // raised after it so they draw over the backdrop.
            levelEnded.TopOfAutoDrawSet();

            //Setup Main Label
            mainLabel.Width = XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2;
            mainLabel.Height = XNACS1Lib.XNACS1Base.World.WorldDimension.Y / 4;
            // Heading is half the world wide and a quarter tall, centred at 0.5 width and 0.8
            // height.
            mainLabel.Center = new Vector2(XNACS1Lib.XNACS1Base.World.WorldDimension.X * .5f, XNACS1Lib.XNACS1Base.World.WorldDimension.Y * .8f);
            mainLabel.LabelColor = Color.White;
            mainLabel.Label = "LEVEL COMPLETE\n"; 
            mainLabel.Label += "\nTap screen to return to level select screen.";
            mainLabel.AddToAutoDrawSet();
            mainLabel.TopOfAutoDrawSet();

            //Setup Time Label
            timeLabel.CenterX = XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2;
            timeLabel.CenterY = verticalSpace + verticalOffsetDistance;
            timeLabel.Label = "Time Elapsed: " + timeInLevelState.ToString() + " seconds";
            timeLabel.AddToAutoDrawSet();

            //Setup Timer Stars
            //First star is .8 * World.X, each following star is .15 * World.X to the left of the previous one

            
            for (int i = 0; i<timeStars.Length; i++)
            {
                timeStars[i].CenterX = horizontalSpace;
                timeStars[i].CenterY = verticalSpace;
                // Thresholds are 90, 120, 150, 180 and 210 seconds. For 100 seconds, stars 1 to 4
                // pass and star 0 fails, giving 4 to the tally.
                int timeThreshold = 60 + (i+1)*(30);
                if (timeInLevelState <= timeThreshold)
                {
                    numStars++;
                    timeStars[i].AddToAutoDrawSet();
                    timeStars[i].TopOfAutoDrawSet();
                }   
                    // Time stars run right to left, from 0.8 to 0.2 of world width, so earned
                    // stars fill from the left.
                    horizontalSpace -= .15f * XNACS1Lib.XNACS1Base.World.WorldDimension.X; //adjust next star horizontal space 
            }
            // The leftmost star is drawn whatever the time, but it only adds to the tally if its
            // 210-second test passed.
            timeStars[4].AddToAutoDrawSet(); //always show 5th star 
            timeStars[4].TopOfAutoDrawSet();

            //move down to the next row
            horizontalSpace = (float)(.2 * XNACS1Lib.XNACS1Base.World.WorldDimension.X);
            // Each row step goes down 0.15 of world height, so the coin row sits at 0.45 height.
            verticalSpace -= verticalOffsetPercent * XNACS1Lib.XNACS1Base.World.WorldDimension.Y;

            //Setup Coin Label
            coinLabel.CenterX = XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2;
            coinLabel.CenterY = verticalSpace + verticalOffsetDistance;
            coinLabel.Label = "Coins Saved: " + coinsCaughtState.ToString("N0") + " of " + totalCoinsState.ToString("N0") + " coins";
            coinLabel.AddToAutoDrawSet();


            //Setup Coin Stars
                        
            for (int i = 0; i < coinStars.Length; i++)
            {
                coinStars[i].CenterX = horizontalSpace;
                coinStars[i].CenterY = verticalSpace;

                // Star i needs more than i fifths of the spawned coins. With 10 spawned and 5
                // caught, stars 0, 1 and 2 pass (more than 0, 2 and 4), adding 6 to the tally.
                if (coinsCaughtState > i * .2 * totalCoinsState)
                {
                    numStars++;
                    numStars++;
                    coinStars[i].AddToAutoDrawSet();
                    coinStars[i].TopOfAutoDrawSet();
                }
                // Coin stars run left to right, from 0.2 to 0.8 of world width.
                horizontalSpace += .15f * XNACS1Lib.XNACS1Base.World.WorldDimension.X;//adjust next star horizontal space
                
            }
            // The first coin star is drawn even when no coin was caught, which adds nothing to the
            // tally.
            coinStars[0].AddToAutoDrawSet(); //always show 1st star 
            coinStars[0].TopOfAutoDrawSet();

            horizontalSpace = (float)(.2 * XNACS1Lib.XNACS1Base.World.WorldDimension.X);
            verticalSpace -= verticalOffsetPercent * XNACS1Lib.XNACS1Base.World.WorldDimension.Y;

            horizontalSpace = (float)(.2 * XNACS1Lib.XNACS1Base.World.WorldDimension.X);
            // Together with the step above, this moves down two rows, so the score row sits at
            // 0.15 of world height with an empty row above it.
            verticalSpace -= verticalOffsetPercent * XNACS1Lib.XNACS1Base.World.WorldDimension.Y;

            //Setup Final Score Label
            scoreLabel.CenterX = XNACS1Lib.XNACS1Base.World.WorldDimension.X / 2;
            scoreLabel.CenterY = verticalSpace + verticalOffsetDistance;
            // The label keeps the "TOTAL SCORE:" text from the constructor; no number is appended.
            scoreLabel.AddToAutoDrawSet(); 

            //Setup Final Score Stars (denominator is the number of elements below)

            for (int i = 0; i < finalScoreStars.Length; i++)
            {
                finalScoreStars[i].CenterX = horizontalSpace;
                finalScoreStars[i].CenterY = verticalSpace;

                // The tally can reach 15 (5 time plus 10 coin), and the thresholds are 0, 3, 6, 9
                // and 12. A tally of 4 + 6 = 10 shows four score stars.
                if (numStars > i * .2 * 15)
                {
                    finalScoreStars[i].AddToAutoDrawSet();
                    finalScoreStars[i].TopOfAutoDrawSet();
                }

                horizontalSpace += .15f * XNACS1Lib.XNACS1Base.World.WorldDimension.X;
                
            }

            
        }

        /// <summary>
        /// Removes every element, including ones Show did not add for this result.
        /// </summary>
        public void Hide()
        {
            //Hide all level end elements
            levelEnded.RemoveFromAutoDrawSet();
            mainLabel.RemoveFromAutoDrawSet();
            timeLabel.RemoveFromAutoDrawSet();
            coinLabel.RemoveFromAutoDrawSet();
            componentLabel.RemoveFromAutoDrawSet();
            scoreLabel.RemoveFromAutoDrawSet();
            foreach (XNACS1Lib.XNACS1Rectangle star in timeStars)
                star.RemoveFromAutoDrawSet();
            foreach (XNACS1Lib.XNACS1Rectangle star in coinStars)
                star.RemoveFromAutoDrawSet();
            foreach (XNACS1Lib.XNACS1Rectangle star in componentStars)
                star.RemoveFromAutoDrawSet();
            foreach (XNACS1Lib.XNACS1Rectangle star in finalScoreStars)
                star.RemoveFromAutoDrawSet();

            
        }
    }
}
