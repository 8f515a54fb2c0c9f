/*
 * Animates a drone firefly sprite and moves it through world space. UpdateDrone is the per-frame
 * entry point. It adds elapsed milliseconds to both timers, derives the rotation from the current
 * Direction vector, converts the world position to a screen position with the offset, centres the
 * hit box, and steps the animation frame. When droneFree is set it calls UpdateFree, which
 * randomly nudges Direction and turns the drone back inside a 0–3200 by 0–2400 area. UpdateFollow
 * is the other movement path, and only UpdateDrone advances the direction timer it depends on.
 * Both movement methods add Direction to the position once per call, so speed is measured per
 * call, not per second.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using firefly_data;

namespace firefly
{
    public class FireflyDrone
    {
        /// <summary>
        /// Seeded from the truncated starting X (see the constructor). Drones spawned at the same
        /// whole-number X therefore draw identical sequences: the same frame, colour, speeds and
        /// wandering.
        /// </summary>
        Random random;

        public Texture2D Fly;

        public Texture2D Ring;

        // indicates whether the sprite should stop
        // responding to forces.
        #region Properties
        private ActiveState activeState;
        public ActiveState ActiveState
        {
            get { return activeState; }
            set { activeState = value; }
        }

        // the position of the sprite in 2D space.
        public Vector2 dronePosition;
        public Vector2 ScreenPosition;
        public Vector2 ShadowPosition;
        public Vector2 Origin, RingOrigin;
        public Vector2 DronePosition
        {
            get { return dronePosition; }
            set { dronePosition = value; }
        }

        public Rectangle HitRectangle;
        protected Rectangle displayRect;
        public Rectangle DisplayRect
        {
            get { return displayRect; }
            set { displayRect = value; }
        }

        protected float rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        protected float scale;
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        #endregion

        /// <summary>
        /// Frame count of the current animation. It starts at 3 and is replaced by FlyFrames (6) on
        /// every UpdateDrone, after that call's wrap check has run.
        /// </summary>
        public float currentFrameCount;
        Vector2 StartPosition = new Vector2(0, 0);
        float FireflyElapsed = 0;
        float TimePerFlyFrame = 80;
        int frameCount = 0;
        int FlyFrames = 6;
        public bool hasPopped = false;
        public bool hasFinished = false;
        public float ringScale = 1;
        public float maxRingScale = 6;
        Vector2 Direction = new Vector2();
        float DirChangeElapsed = 0;
        float TimePerDirChange = 500;
        public bool droneFree = true;
        public int xSpeed = 23;
        public int ySpeed = 23;
        public int DrawColorIndex = 0;
        protected MoveState lastState;

        public FireflyDrone(Vector2 position, Texture2D fly, Texture2D ring)
        {
            activeState = ActiveState.Alive;
            dronePosition = position;
            this.Fly = fly;
            this.Ring = ring;
            DronePosition = position;
            DisplayRect = new Rectangle(0, 0, 40, 40);
            Origin = new Vector2(20, 20);
            RingOrigin = new Vector2(40, 40);
            random = new Random((int)(position.X));
            Scale = 0.7f;
            currentFrameCount = 3;
            lastState = MoveState.Flying;
            // Gives 0.0 to 62.7. This value only lasts until the first UpdateDrone, which
            // recomputes rotation from Direction.
            Rotation = random.Next(0, 628) / 10f;
            frameCount = random.Next(0, 6);
            // Index is 0–6. It also raises both speeds, so a drone with index 6 has xSpeed and
            // ySpeed of 29 instead of 23.
            DrawColorIndex = random.Next(0, 7);
            xSpeed += DrawColorIndex;
            ySpeed += DrawColorIndex;
            // Parked far off screen so nothing overlaps it before the first UpdateDrone moves it
            // into place.
            HitRectangle = new Rectangle(-500, -500, 20, 20);
        }

        public void UpdateDrone(GameTime gameTime, Vector2 offset)
        {
            FireflyElapsed += gameTime.ElapsedGameTime.Milliseconds;
            DirChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            // Atan2(0, 0) returns 0, so a drone whose Direction is still zero gets a rotation of
            // exactly PiOver2.
            rotation = (float)Math.Atan2(Direction.Y, Direction.X) + MathHelper.PiOver2;


            ScreenPosition.X = DronePosition.X + offset.X;
            ScreenPosition.Y = DronePosition.Y + offset.Y;

            // Subtracting half of the 20-pixel size centres the hit box on the screen position.
            HitRectangle.X = (int)(ScreenPosition.X) - 10;
            HitRectangle.Y = (int)(ScreenPosition.Y) - 10;

            // The timer is reset to 0, not reduced by 80, so leftover time is dropped. At 16 ms
            // per call a frame advances every sixth call (96 ms).
            if (FireflyElapsed > TimePerFlyFrame)
            {
                    frameCount++;
                    // Wraps once the index passes the last frame. With 6 frames, index 5 becomes 6
                    // and is reset to 0.
                    if (frameCount > currentFrameCount-1)
                        frameCount = 0;
                FireflyElapsed = 0;
            }
            if (lastState != MoveState.Flying)
                frameCount = 0;
            currentFrameCount = FlyFrames;
            lastState = MoveState.Flying;
            // Picks the frame's column in the 40-pixel-wide sprite strip; frame 3 reads from x =
            // 120.
            displayRect.X = 40 * frameCount;
            if(droneFree)
                UpdateFree(gameTime);
        }

        public void UpdateFree(GameTime gameTime)
        {
            // The random step is added to Direction rather than replacing it, so velocity drifts
            // as a random walk. With xSpeed 23 each step is at most ±23/8 ≈ 2.9.
            if (DirChangeElapsed > TimePerDirChange)
            {
                DirChangeElapsed = 0;
                // Next interval is 500–2399 ms, because the upper bound of Random.Next is
                // exclusive.
                TimePerDirChange = random.Next(500, 2400);
                Direction.X += random.Next(-xSpeed, (xSpeed + 1)) / 8f;
                Direction.Y += random.Next(-ySpeed, (ySpeed + 1)) / 8f;
            }
            // Outside the area, that axis is forced to 3.2 back inward. The timer restarts with a
            // 3000 ms wait, so random nudges pause while the drone returns.
            if (dronePosition.X < 0)
            {
                Direction.X = 3.2f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (dronePosition.X > 3200)
            {
                Direction.X = -3.2f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }

            if (dronePosition.Y < 0)
            {
                Direction.Y = 3.2f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            else if (dronePosition.Y > 2400)
            {
                Direction.Y = -3.2f;
                DirChangeElapsed = 0;
                TimePerDirChange = 3000;
            }
            dronePosition.X += Direction.X;
            dronePosition.Y += Direction.Y;
        }

        /// <summary>
        /// Chooses one of three cases in priority order: head toward avaPosition, copy a non-zero
        /// change, or idle drift. The rotation parameter hides the field of the same name, so the
        /// field is reached through this.rotation.
        /// </summary>
        public void UpdateFollow(GameTime gameTime, Vector2 change, float rotation, bool goToAva, Vector2 avaPosition)
        {
            if (goToAva)
            {
                // Both branches use the same formula, so each call closes 1/50 of the gap. At 100
                // px away the step is 2 px, and it shrinks as the drone gets closer. When the
                // coordinates are equal, that axis keeps its previous Direction.
                if (avaPosition.X < dronePosition.X)
                {
                    Direction.X = (avaPosition.X - dronePosition.X) / 50;
                }
                else if (avaPosition.X > dronePosition.X)
                {
                    Direction.X = (avaPosition.X - dronePosition.X) / 50;
                }
                if (avaPosition.Y < dronePosition.Y)
                {
                    Direction.Y = (avaPosition.Y - dronePosition.Y) / 50;
                }
                else if (avaPosition.Y > dronePosition.Y)
                {
                    Direction.Y = (avaPosition.Y - dronePosition.Y) / 50;
                }
            }
            else if (Math.Abs(change.X) > 0 || Math.Abs(change.Y) > 0)
            {
                this.rotation = rotation;
                // A change of (2, 0) gives a Direction of (2.8, 0).
                Direction = change * 1.4f;
            }
            else
            {
                // Unlike UpdateFree, this replaces Direction outright. Each axis is at most ±23/17
                // ≈ 1.35 per call at the base speed.
                if (DirChangeElapsed > TimePerDirChange)
                {
                    DirChangeElapsed = 0;
                    // Next idle interval is 500–2999 ms.
                    TimePerDirChange = random.Next(500, 3000);
                    Direction.X = random.Next(-xSpeed, (xSpeed + 1)) / 17f;
                    Direction.Y = random.Next(-ySpeed, (ySpeed + 1)) / 17f;
                }
            }
            dronePosition.X += Direction.X;
            dronePosition.Y += Direction.Y;
        }
    }
}
