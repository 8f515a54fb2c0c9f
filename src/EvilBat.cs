/*
 * Drives an enemy bat that wanders at random through world space, bounded by 0 to 3200 and 0 to
 * 2400. It switches to a diagonal chase when the firefly point falls inside a 540-square area
 * centered on it. UpdateBat advances the timers, derives screen position from world position plus
 * offset, places the hit and chase rectangles, animates, steers, then moves. DrawBat depends on
 * that state and opens its own batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace firefly
{
    public class EvilBat : Bat
    {
        private Random random;
        private bool isChasing = false;
        private float chasingChangeElapsed = 0f;
        /// <summary>
        /// Chase length in milliseconds: while isChasing holds, the direction is locked, and after
        /// 200 ms the next update may re-aim if the firefly is still inside.
        /// </summary>
        private float chasingChange = 200f;

        public EvilBat(Vector2 position, Texture2D fly) : base() {
            ChaseArea = new Rectangle (0, 0, 540, 540);
            BatPosition = position;
            Fly = fly;
            DisplayRect = new Rectangle(0, 0, 100, 50);
            Origin = new Vector2(50f, 25f); 
            // Seeded from the truncated X, so bats starting at the same whole X get identical
            // random sequences.
            random = new Random((int)position.X);
            currentFrameCount = 3;
            // Gives a starting value from 0 to 62.7 in steps of 0.1.
            Rotation = (random.Next (0, 628)) / 10f;
            frameCount = random.Next (0, 4);
            // Parked off screen until the first UpdateBat moves it beside the bat.
            HitRectangle = new Rectangle (-500, -500, 54, 54);
        }
        
        public void DrawBat(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(currentFrameTexture, ScreenPosition, DisplayRect, Color.White, Rotation,
                             Origin, 1, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        public override void UpdateBat (GameTime gameTime, Vector2 offset, Vector2 fireflyPos) {

            BatElapsed += gameTime.ElapsedGameTime.Milliseconds;
            DirChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            //CHECK FIREFLYHIT DELAY
            if (!canHit) {
                HitDelay++;
                if (HitDelay > HitDelayMax) {
                    HitDelay = 0;
                    canHit = true;
                }
            }

            //CHECK GLOW AWAY
            if (glowAway) {
                glowAwayChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
                if (glowAwayChangeElapsed > glowAwayChange) {
                    glowAway = false;
                    glowAwayChangeElapsed = 0f;
                }
            }

            //CHECK CHASING
            if (isChasing)
            {
                chasingChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
                if (chasingChangeElapsed > chasingChange)
                {
                    isChasing = false;
                    chasingChangeElapsed = 0f;
                }
            }

            // Calculate dir spush for rotation
            rotation = (float)Math.Atan2(Direction.Y, Direction.X) + (float)Math.PI / 2;

            // Set Position
            ScreenPosition.X = BatPosition.X + offset.X;
            ScreenPosition.Y = BatPosition.Y + offset.Y;

            //SET HIT RECTANGLE
            HitRectangle.X = (int)ScreenPosition.X - 33;
            // The 54-pixel box runs from 33 before to 21 after the screen position; at x 200 it
            // covers 167 to 221.
            HitRectangle.Y = (int)ScreenPosition.Y - 33;

            //SET CHASE AREA
            ChaseArea.X = (int)BatPosition.X - 270;
            // Centers the 540-square chase area on the world position, 270 each way.
            ChaseArea.Y = (int)BatPosition.Y - 270;

            //  Update frame
            if (BatElapsed > TimePerFlyFrame)
            {
                frameCount++;

                // Keep the Frame betwwen 0 and the total frames, minus one.
                if (frameCount > currentFrameCount - 1)
                    frameCount = 0;

                BatElapsed = 0;
            }

            //CHECK IF FIREFLY IN CHASE AREA
            if (!glowAway && !isChasing && ChaseArea.Contains(new Point((int)fireflyPos.X, (int)fireflyPos.Y))) {
                // Each axis gets a fixed speed of 5 toward the firefly, so the chase is always
                // diagonal; an equal coordinate counts as not less and moves negative.
                isChasing = true;
                if (BatPosition.X < fireflyPos.X)
                {
                    Direction.X = 5f;
                } 
                else
                {
                    Direction.X = -5f;
                }
                if (BatPosition.Y < fireflyPos.Y)
                {
                    Direction.Y = 5f;
                }
                else
                {
                    Direction.Y = -5f;
                }
            }

            // The wrap above uses this from the next update on, so the constructor's count of 3
            // bounds only the first step.
            currentFrameCount = FlyFrames;
            displayRect.X = 100 * frameCount;

            // change Dir
            if (!isChasing)
            {
                if (DirChangeElapsed > TimePerDirChange)
                {
                    DirChangeElapsed = 0;
                    TimePerDirChange = random.Next(500, 2400);
                    // Speed is nudged, not replaced: a whole number from -xSpeed to xSpeed divided
                    // by 8, so xSpeed 8 gives -1 to 1 in steps of 0.125.
                    Direction.X += random.Next(-xSpeed, xSpeed + 1) / 8f;
                    Direction.Y += random.Next(-ySpeed, ySpeed + 1) / 8f;
                }
            }
            
            if (batPosition.X < 0f)
            {
                // Leaving the bounds on an axis forces 3.6 back inward and holds off random
                // changes for 3000 ms, overriding a chase on that axis.
                Direction.X = 3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (batPosition.X > (3200))
            {
                Direction.X = -3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }

            if (batPosition.Y < 0f)
            {
                Direction.Y = 3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (batPosition.Y > ( 2400))
            {
                Direction.Y = -3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }

            // Move the Bat
            batPosition.X += Direction.X;
            // Moves by Direction once per update, not scaled by elapsed time.
            batPosition.Y += Direction.Y;
        }
    }
}
