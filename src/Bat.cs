/*
 * Models one wandering bat. The constructor sets a 200x100 frame, its centre origin and a
 * generator seeded from the spawn X. UpdateBat runs once per frame and advances the timers, the
 * animation frame, a random-walk heading and the world position. It also derives ScreenPosition
 * and HitRectangle by adding the scroll offset, so drawing and hit checks read the values from the
 * latest update. Direction, glowAway and canHit are public, and outside code may change them
 * between updates; this class only clears the two flags when their timers run out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
    public class Bat
    {

        public Vector2 BatPosition
        {
            get { return this.batPosition ; }
            set { this.batPosition = value; }
        }

        public Rectangle DisplayRect
        {
            get { return this.displayRect; }
            set { this.displayRect = value; }
        }

        public float Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }
      
        //Members
        private System.Random random;

        //-Textures
        public Texture2D Fly;

        //-Textures and Positions
        public Texture2D currentFrameTexture;

        public Vector2 batPosition;
        public Vector2 ScreenPosition;
        public Vector2 ShadowPosition;
        public Vector2 Origin;

        //-Rectangles
        public Rectangle ChaseArea = Rectangle.Empty;
        public Rectangle HitRectangle;
        protected Rectangle displayRect;        

        //-Rotation        
        protected float rotation;

        //-Start Position
        Vector2 StartPosition = new Vector2(383, 1188);

        //-Animation Timing things
        public float BatElapsed = 0;
        public float TimePerFlyFrame = 50;
        public float currentFrameCount;
        public int frameCount = 0;

        public float HitDelay = 0;
        /// <summary>
        /// Counted in updates, not milliseconds: once canHit is false, HitDelay rises by one per
        /// update and passes 33 on the 34th update, which restores canHit.
        /// </summary>
        public float HitDelayMax = 33;
        public bool canHit = true;

        public int FlyFrames = 4;

        //--Flight timing
        public float DirChangeElapsed = 0;
        public float TimePerDirChange = 500;
        public bool glowAway = false;
        public float glowAwayChangeElapsed = 0;
        public float glowAwayChange = 500;

        public Vector2 Direction = new Vector2();
        public int xSpeedMin = 20;
        public int ySpeedMin = 20;
        public int xSpeed = 45;
        public int ySpeed = 45;

        public bool chaseAfter = false;
        public float chaseAfterChangeElapsed = 0;
        public float chaseAfterChange = 500;
        
        //-Structors
        public Bat()
        { 
        }

        public Bat(Vector2 position, Texture2D fly)
        {

            BatPosition = position;

            Fly = fly;

            DisplayRect = new Rectangle(0, 0, 200, 100);
            Origin = new Vector2(100, 50);

            // Seeded from the spawn X, so two bats spawned at the same X follow the same random
            // sequence.
            random = new Random((int)position.X);

            currentFrameCount = 3;
            // Random angle from 0 to 62.7 radians; the first UpdateBat replaces it with the
            // heading angle, which is pi/2 while Direction is still zero.
            Rotation = random.Next(0, 628)/10f;

            frameCount = random.Next(0, 4);

            HitRectangle = new Rectangle(-500, -500, 64, 64);
            
        }

        //--Draw
        public void DrawBat(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(currentFrameTexture, ScreenPosition, DisplayRect, Color.White, Rotation, Origin, 1f, SpriteEffects.None,0);
            spriteBatch.End();

        }
        //--Update
        public virtual void UpdateBat(GameTime gameTime, Vector2 offset, Vector2 fireflyPos)
        {

            //Time modifiers
            BatElapsed += gameTime.ElapsedGameTime.Milliseconds;
            DirChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            if (!canHit)
            {
                HitDelay += 1;
                if(HitDelay>HitDelayMax)
                {
                    HitDelay = 0;
                    canHit = true;
                }
            }

            if (glowAway)
            {
                glowAwayChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
                if(glowAwayChangeElapsed>glowAwayChange)
                {
                    glowAway = false;
                    glowAwayChangeElapsed = 0;
                }
            }

            // Atan2 gives 0 for a heading along +X, so adding pi/2 makes the unrotated sprite face
            // up: Direction (0,-3) gives -pi/2 + pi/2 = 0.
            rotation = (float)Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2;

            ScreenPosition.X = BatPosition.X + offset.X;
            ScreenPosition.Y = BatPosition.Y + offset.Y;
            HitRectangle.X = (int)ScreenPosition.X - 28;
            HitRectangle.Y = (int)ScreenPosition.Y - 28;


            // Elapsed time is reset to zero rather than reduced by 50, so leftover milliseconds
            // are dropped and frames advance a little slower than one per 50 ms.
            if (this.BatElapsed > this.TimePerFlyFrame)
            {

                this.frameCount++;
                if (frameCount > currentFrameCount-1) frameCount = 0;
                this.BatElapsed = 0;

            }
                // currentFrameCount is 3 only until the first update sets it to FlyFrames, so
                // after that frames 0 to 3 cycle and the source X steps through 0, 200, 400 and
                // 600.
                this.currentFrameCount = FlyFrames;
                this.displayRect.X = 200 * frameCount;
            

            if (DirChangeElapsed > TimePerDirChange)
            {
                DirChangeElapsed = 0;
                TimePerDirChange = random.Next(500, 2400);

                // Adds a whole number from -45 to 45 divided by 8, so each axis changes by at most
                // 5.625 per change; the changes accumulate, making speed a random walk rather than
                // a fixed value.
                this.Direction.X += (float)random.Next(-xSpeed, xSpeed + 1) / 8;
                this.Direction.Y += (float)random.Next(-ySpeed, ySpeed + 1) / 8;

            }

            // Outside the 0 to 3200 by 0 to 2400 area, the component is forced to 3.6 pointing
            // back inside, and the next random change is held off for 3000 ms.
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

            // Movement is per update and not scaled by elapsed time, so a Direction of 3.6 moves
            // the bat 3.6 pixels on each call.
            this.batPosition.X += Direction.X;
            this.batPosition.Y += Direction.Y;

        }

    }
}
