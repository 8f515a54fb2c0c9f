/*
 * Defines a bat variant that chases the firefly. It uses a 150x75 frame and keeps the wandering
 * and edge bouncing it shares with Bat. Each update it also checks whether the firefly lies in a
 * 400-pixel square centred on the bat. If so, and the bat is neither fleeing nor already chasing,
 * it heads toward the firefly at 5 pixels per axis for about 300 ms, and random heading changes
 * are suspended meanwhile.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
    public class NeonBat : Bat
    {
        
        /// <summary>
        /// Separate from Bat's field of the same name; UpdateBat here draws only from this one.
        /// </summary>
        System.Random random;

        private bool isChasing = false;
        private float chasingChangeElapsed = 0;
        private float chasingChange = 300;

        /// <summary>
        /// Calls Bat's empty constructor implicitly, then sets the sprite, frame and hit values
        /// itself.
        /// </summary>
        public NeonBat(Vector2 position, Texture2D fly)
        {

            ChaseArea = new Rectangle(0,0,400,400);

            BatPosition = position;
            Fly = fly;

            DisplayRect = new Rectangle(0, 0, 150, 75);

            Origin = new Vector2(75, 37);

            random = new System.Random((int)position.X);

            currentFrameCount = 3;
            Rotation = random.Next(0, 628) / 10f;

            frameCount = random.Next(0, 4);

            HitRectangle = new Rectangle(-500, -500, 54, 54);

        }

        public void DrawBat(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(currentFrameTexture, ScreenPosition, DisplayRect, Color.White, Rotation, Origin, 1f, SpriteEffects.None, 0);
            spriteBatch.End();

        }

        public override void UpdateBat(GameTime gameTime, Vector2 offset, Vector2 fireflyPos)
        {

            //Time modifiers
            BatElapsed += gameTime.ElapsedGameTime.Milliseconds;
            DirChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            if (!canHit)
            {
                HitDelay += 1;
                if (HitDelay > HitDelayMax)
                {
                    HitDelay = 0;
                    canHit = true;
                }
            }

            if (glowAway)
            {
                glowAwayChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
                if (glowAwayChangeElapsed > glowAwayChange)
                {
                    glowAway = false;
                    glowAwayChangeElapsed = 0;
                }
            }

            if (isChasing)
            {
                chasingChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
                // The chase ends once more than 300 ms have passed; Direction keeps its chase
                // value until the next random change or edge bounce.
                if(chasingChangeElapsed>chasingChange)
                {
                    isChasing = false;
                    chasingChangeElapsed = 0;
                }
            }

            rotation = (float)Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2;

            ScreenPosition.X = BatPosition.X + offset.X;
            ScreenPosition.Y = BatPosition.Y + offset.Y;
            HitRectangle.X = (int)ScreenPosition.X - 33;
            HitRectangle.Y = (int)ScreenPosition.Y - 33;

            // The chase square is placed from the world position, not the screen position, and is
            // 400 pixels across, so it reaches 200 pixels each way.
            ChaseArea.X = (int)BatPosition.X - 200;
            ChaseArea.Y = (int)BatPosition.Y - 200;

            if (this.BatElapsed > this.TimePerFlyFrame)
            {
                this.frameCount++;
                if (frameCount > currentFrameCount-1) frameCount = 0;
                this.BatElapsed = 0;

            }

            // Example: a bat at (1000,500) gives the square (800,300) to (1200,700); a firefly at
            // (1150,420) is inside, so Direction becomes (5,-5). Contains includes the left and
            // top edges but not the right and bottom.
            if (!glowAway && !isChasing && ChaseArea.Contains(new Point((int)fireflyPos.X, (int)fireflyPos.Y)))
            {
                isChasing = true;
                if(BatPosition.X<fireflyPos.X)
                {
                    Direction.X = 5;
                }
                else
                {
                    Direction.X = -5;
                }
                if(BatPosition.Y<fireflyPos.Y)
                {
                    Direction.Y = 5;
                }
                else
                {
                    Direction.Y = -5;
                }
            }

                this.currentFrameCount = FlyFrames;
                // Frames are 150 wide, so the source X steps through 0, 150, 300 and 450.
                this.displayRect.X = 150 * frameCount;
            

            // The edge bounces below still apply during a chase, so a chasing bat is turned back
            // at the area edges.
            if (!isChasing && DirChangeElapsed > TimePerDirChange)
            {
                DirChangeElapsed = 0;
                TimePerDirChange = random.Next(500, 2400);

                this.Direction.X += (float)random.Next(-xSpeed, xSpeed + 1) / 8;
                this.Direction.Y += (float)random.Next(-ySpeed, ySpeed + 1) / 8;

            }

            if (batPosition.X < 0)
            {
                Direction.X = 3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (batPosition.X > 3200)
            {
                Direction.X = -3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }

            if (batPosition.Y < 0)
            {
                Direction.Y = 3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (batPosition.Y > 2400)
            {
                Direction.Y = -3.6f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }

            this.batPosition.X += Direction.X;
            this.batPosition.Y += Direction.Y;

        }

    }
}
