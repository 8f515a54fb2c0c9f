/*
 * Controls the player's firefly. LoadContent fetches the glow shader, sprite sheet, dust textures
 * and status-bar art, and it creates the control link and collision manager, so it has to run
 * before the first UpdatePlayer or DrawPlayer. Each update handles hit feedback, facing,
 * collisions, input, animation frame, stat bars and regeneration, trail dust and drone rings, and
 * leaves the values that DrawPlayer reads. Drawing uses two sprite batches: an additive one with
 * the glow shader for the halo, then a plain one for dust, drones, the firefly and the status
 * panel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace firefly
{
    /// <summary>
    /// This class controls the Firefly or in this case, the main character
    /// </summary>
    public class FireflyPlayer : Player
    {

        //Contains the glow effect
        private Effect GlowBrightEffect;

        //Contains the status bar
        public Texture2D StatusBar;
        /// <summary>
        /// Set in LoadContent to the top-left of the title-safe area; the three bar rectangles are
        /// placed relative to it.
        /// </summary>
        public Vector2 StatusPosition;
        public Texture2D GlowBar;
        public Texture2D GlowTexture;

        //Contains status of vita, glow and dash
        public Rectangle VitaBarRect;
        /// <summary>
        /// Full width is GlowBar.Width; UpdatePlayer rescales Width each frame to the stat's
        /// fraction of its maximum.
        /// </summary>
        public Rectangle GlowBarRect;
        public Rectangle DashBarRect;

        /// <summary>
        /// Milliseconds since the last regeneration tick; every time it passes TimePerRegen, one
        /// point each of Dash and Glow comes back. At about 16 ms a frame, that is about every 32
        /// frames.
        /// </summary>
        private float RegenElapsed = 0f;
        private float TimePerRegen = 500;

        /// <summary>
        /// Pivot used to draw GlowTexture, so the halo rotates and scales around this point of the
        /// texture.
        /// </summary>
        public Vector2 GlowOrigin = new Vector2(200, 200);

        private Vector2 StartPosition = new Vector2(383, 2188);

        //Animation properties
        private float FireflyElapsed = 0f;
        /// <summary>
        /// Milliseconds per animation frame, so the six-frame fly loop takes a little over 480 ms.
        /// </summary>
        private float TimePerFlyFrame = 80;
        /// <summary>
        /// Index of the 40-pixel-wide cell in the sprite strip; UpdatePlayer turns it into
        /// displayRect.X.
        /// </summary>
        private int frameCount = 0;

        //Trail properties
        private Vector2 dustOrigin = new Vector2(1, 2);
        /// <summary>
        /// Pivot for dash dust; dustOrigin is the pivot for ordinary trail dust.
        /// </summary>
        private Vector2 dashOrigin = new Vector2(3, 4);
        /// <summary>
        /// Holds both trail and dash particles in one list; the draw loop treats a particle with
        /// zero RotationSpeed as dash dust.
        /// </summary>
        private List<Particle> TrailDusts = new List<Particle>();
        private Random random;
        private Texture2D trailDust;
        private Texture2D dashDust;

        /// <summary>
        /// Cell count of the fly strip, copied into currentFrameCount while in the Flying state.
        /// </summary>
        private int FlyFrames = 6;

        /// <summary>
        /// Compared with currentMoveState so that frameCount restarts at 0 when Flying is entered
        /// from another state.
        /// </summary>
        private MoveState lastState;

        public Texture2D currentFrameTexture;

        /// <summary>
        /// Pass in the FireflyPlayer starting location
        /// </summary>
        /// <param name="position"></param>
        public FireflyPlayer(Vector2 position)
        {
            //Set player position, collision rect etc
            PlayerPosition = position;
            // A 40x40 source cell, with Origin at its centre, so ScreenPosition marks the middle
            // of the sprite.
            DisplayRect = new Rectangle(0, 0, 40, 40);
            Origin = new Vector2(20, 20);

            // Drives the hit colour flicker and the random dust offsets.
            random = new Random();

            //Set the controlling firefly
            currentMoveState = MoveState.Flying;
            // Its Player back-reference is only set later in LoadContent.
            PlayerControl = new FireflyPlayerControl(InputManager.controllingPlayer);
            PlayerControl.FlySpeed = 2.8f;

            //Set up the frames
            currentFrameCount = 3;
            lastState = MoveState.Flying;

            Drones = new List<FireflyDrone>();
        }

        /// <summary>
        /// Load the required assets
        /// </summary>
        /// <param name="c"></param>
        public override void LoadContent(ContentManager c)
        {
            //Glow effect
            GlowBrightEffect = c.Load<Effect>(@"Effects\FireflyGlow");
            // Starts at the minimum; DrawPlayer overwrites it with GlowIntensity every frame.
            GlowBrightEffect.Parameters["Intensity"].SetValue(MinGlowIntensity);

            //Trail Dust
            trailDust = c.Load<Texture2D>(@"Character\Firefly\Dust");
            dashDust = c.Load<Texture2D>(@"Character\Firefly\DashDust");

            // The style setting chooses which sprite sheet is loaded into Fly.
            if (GameProperties.FireflyStyle == FireflyStyle.Butterfly)
                Fly = c.Load<Texture2D>(@"Character\Firefly\Firefly");
            else
                Fly = c.Load<Texture2D>(@"Character\Firefly\Firefly-trad");

            GlowTexture = c.Load<Texture2D>(@"Character\Firefly\Glow");
            StatusBar = c.Load<Texture2D>(@"GUI\Status\Status");
            StatusPosition = new Vector2(GameProperties.TitleSafeRect.Left, GameProperties.TitleSafeRect.Top);

            GlowBar = c.Load<Texture2D>(@"GUI\Status\GlowBar");
            // The vita, glow and dash bars sit 106 px right of the panel edge and are stacked 30
            // px apart.
            VitaBarRect = new Rectangle((int)StatusPosition.X + 106, (int)StatusPosition.Y + 10, GlowBar.Width, GlowBar.Height);
            GlowBarRect = new Rectangle((int)StatusPosition.X + 106, (int)StatusPosition.Y + 40, GlowBar.Width, GlowBar.Height);
            DashBarRect = new Rectangle((int)StatusPosition.X + 106, (int)StatusPosition.Y + 70, GlowBar.Width, GlowBar.Height);

            // Same 40x40 size as DisplayRect; UpdatePlayer moves it so that it is centred on
            // ScreenPosition.
            HitRectangle = new Rectangle(0, 0, 40, 40);
            currentFrameTexture = Fly;
            PlayerControl.Player = this;
            // Built after PlayerControl.Player is set, and before base.LoadContent.
            collisionManager = new CollisionManager(this);
            base.LoadContent(c);
        }

        /// <summary>
        /// Spritebatch the player
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
        /// <param name="offset"></param>
        public override void DrawPlayer(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset)
        {
            // The Immediate sort mode makes each Draw go out at once, so the shader pass begun
            // below applies to the halo.
            spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Immediate, SaveStateMode.None);
            GlowBrightEffect.Parameters["Intensity"].SetValue(GlowIntensity);

            #region GlowBrightEffectBeginEnd

            GlowBrightEffect.Begin();
            GlowBrightEffect.CurrentTechnique.Passes[0].Begin();

            // The halo is tinted with the current colour index, so it flickers along with the body
            // when hit.
            spriteBatch.Draw(GlowTexture, ScreenPosition, null, GameProperties.FireflyColors[DrawColorIndex], Rotation, GlowOrigin, GlowScale, SpriteEffects.None, 0f);

            GlowBrightEffect.CurrentTechnique.Passes[0].End();
            GlowBrightEffect.End();
            #endregion     

            spriteBatch.End();

            #region Flash spritebatch stuff
            // Second batch with default blending, for everything that must not go through the glow
            // shader.
            spriteBatch.Begin();

            for (int i = 0; i < TrailDusts.Count; i++)
            {
                // Dash particles are drawn with dashDust and dashOrigin, while all other particles
                // are drawn with trailDust.
                if (TrailDusts[i].RotationSpeed == 0)
                    spriteBatch.Draw(dashDust, TrailDusts[i].Position + offset, null, GameProperties.FireflyColors[DrawColorIndex], TrailDusts[i].Rotation, dashOrigin, TrailDusts[i].Scale, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(trailDust, TrailDusts[i].Position + offset, null, GameProperties.FireflyColors[DrawColorIndex], TrailDusts[i].Rotation, dustOrigin, TrailDusts[i].Scale, SpriteEffects.None, 0);
            }

            #region Drone Drawer
            for (int i = 0; i < Drones.Count; i++)
            {
                // The ring is drawn before the drone body, so the drone appears on top of its
                // ring.
                spriteBatch.Draw(Drones[i].Ring, Drones[i].ScreenPosition, null, GameProperties.FireflyColors[Drones[i].DrawColorIndex], Drones[i].Rotation, Drones[i].RingOrigin, Drones[i].ringScale, SpriteEffects.None, 0);
                spriteBatch.Draw(Drones[i].Fly, Drones[i].ScreenPosition, Drones[i].DisplayRect, GameProperties.FireflyColors[Drones[i].DrawColorIndex], Drones[i].Rotation, Drones[i].Origin, Drones[i].Scale, SpriteEffects.None, 0);
            }
            #endregion

            // Drawn after dust and drones, so the firefly covers them.
            spriteBatch.Draw(currentFrameTexture, ScreenPosition, DisplayRect, GameProperties.FireflyColors[DrawColorIndex], Rotation, Origin, 1f, SpriteEffects.None, 0);

            #region Status
            // The panel and bars come last so they overlay the playfield.
            spriteBatch.Draw(StatusBar, StatusPosition, Color.White);

            /*VITA*/spriteBatch.Draw(GlowBar, VitaBarRect, GameProperties.VitaColor);
            /*GLOW*/spriteBatch.Draw(GlowBar, GlowBarRect, Color.White);
            /*DASH*/spriteBatch.Draw(GlowBar, DashBarRect, GameProperties.DashColor);
            #endregion

            spriteBatch.End();
            #endregion

            base.DrawPlayer(gameTime, spriteBatch, offset);
        }

        /// <summary>
        /// Update the player, animation and various looks
        /// </summary>
        /// <param name="gameTime"></param>
        public override void UpdatePlayer(GameTime gameTime, Vector2 offset)
        {
            #region Vibration

            // While hit, each frame bumps HitDelay, picks a random colour index 0–6 and sets the
            // rumble from it: index 0 gives full motors (1, 1), and index 6 gives about 0.14 left
            // and 0.43 right. Once HitDelay passes HitDelayMax, the colour is restored and the hit
            // ends.
            if (wasHit)
            {
                HitDelay++;

                DrawColorIndex = random.Next(0, 7);

                GamePad.SetVibration(InputManager.controllingPlayer, 1f / (1f + DrawColorIndex), (1f / (1f + DrawColorIndex * 0.22f)));

                if (HitDelay > HitDelayMax)
                {
                    DrawColorIndex = LastColorIndex;
                    HitDelay = 0;
                    wasHit = false;
                }
            }

            else
                GamePad.SetVibration(InputManager.controllingPlayer, 0f, 0f);

            #endregion

            // Any intensity above 0.8 counts as glowing.
            if (GlowIntensity > 0.8f) IsGlowing = true;
            else IsGlowing = false;

            //Angle given to the player image

            if (PlayerControl.Left.X != 0f || PlayerControl.Left.Y != 0f)
            {
                // With X passed first, the angle is measured from the stick's up direction: (0, 1)
                // gives 0 and (1, 0) gives π/2. When the stick is centred the old rotation is
                // kept.
                Rotation = (float)(Math.Atan2(PlayerControl.Left.X, PlayerControl.Left.Y));
            }

            // The collision steps run in this order every frame, before input is handled.
            collisionManager.resetDirectionValues();
            collisionManager.canMove();
            collisionManager.UpdatePhysics();
            collisionManager.IsCollidingWithDrones();
            collisionManager.IsCollidingWithBats();

            /// Increment the elapsed time used for animations
            FireflyElapsed += gameTime.ElapsedGameTime.Milliseconds;
            RegenElapsed += gameTime.ElapsedGameTime.Milliseconds;

            //Slap in input
            PlayerControl.HandleInput(gameTime);
            // Set after HandleInput, so auto rally overrides the input for this frame; the drones
            // read GoToAva in UpdateFollow.
            if (autoRally) PlayerControl.GoToAva = true;

            //Set the screen position, and hit 
            ScreenPosition.X = PlayerPosition.X + offset.X;
            ScreenPosition.Y = PlayerPosition.Y + offset.Y;
            // Subtracting 20 (half of 40) lines the hit box up with the sprite centred on
            // ScreenPosition.
            HitRectangle.X = (int)ScreenPosition.X - 20;
            HitRectangle.Y = (int)ScreenPosition.Y - 20;            

            //If the elapsed time is over the amount needed for a frame change
            //Then increment an amount of frames and reset elapsed time
            if (FireflyElapsed > TimePerFlyFrame)
            {
                // frameCount wraps after currentFrameCount − 1, so with 6 frames it cycles 0–5;
                // elapsed time is reset to 0, which drops any leftover milliseconds.
                frameCount++;
                if (frameCount > (currentFrameCount - 1))
                    frameCount = 0;
                FireflyElapsed = 0;
            }

            #region Stats
            // A stat at half its maximum gives a bar half of GlowBar.Width.
            VitaBarRect.Width = (int)(GlowBar.Width * (Vita / MaxVita));
            GlowBarRect.Width = (int)(GlowBar.Width * (Glow / MaxGlow));
            DashBarRect.Width = (int)(GlowBar.Width * (Dash / MaxDash));

            // Only one point of each stat per tick, and neither is raised once at its maximum.
            if (RegenElapsed > TimePerRegen)
            {
                RegenElapsed = 0f;
                if (Dash < MaxDash) Dash++;
                if (Glow < MaxGlow) Glow++;
            }
            #endregion

            #region Dust
            // Dust is spawned when either speed component reaches 0.2. Random.Next excludes its
            // upper bound, so offsets range from −19.0 to 18.9 px.
            if (PlayerControl.FLY_SPEED_LEFT_RIGHT >= 0.2f || PlayerControl.FLY_SPEED_UP_DOWN >= 0.2f)
            {

                Particle p = new Particle();
                Vector2 dustOffset = new Vector2(random.Next(-190, 190) / 10f, random.Next(-190, 190) / 10f);
                p.Initialize(PlayerPosition + dustOffset, Vector2.Zero, Vector2.Zero, 900, 2.6f, 0.01f, 0f, Rectangle.Empty);
                TrailDusts.Add(p);

                // Only moving faster than defaultFlySpeed adds a dash particle, with a tighter
                // spread of about ±11.2 px (divided by 17).
                if (PlayerControl.FLY_SPEED_LEFT_RIGHT > PlayerControl.defaultFlySpeed || PlayerControl.FLY_SPEED_UP_DOWN > PlayerControl.defaultFlySpeed)
                {
                    Particle p2 = new Particle();
                    Vector2 dashDustOffset = new Vector2(random.Next(-190, 190) / 17f, random.Next(-190, 190) / 17f);
                    p2.Initialize(PlayerPosition + dashDustOffset, Vector2.Zero, Vector2.Zero, 900, 2.6f, 0f, rotation, Rectangle.Empty);
                    TrailDusts.Add(p2);
                }
            }

            // Dead particles are collected first and removed afterwards, so that removal doesn't
            // skip items while the list is being indexed.
            List<Particle> temp = new List<Particle>();

            for (int i = 0; i < TrailDusts.Count; i++)
            {
                // Each particle shrinks 0.04 per frame in addition to its own update.
                TrailDusts[i].Scale -= 0.04f;
                TrailDusts[i].Update(gameTime.ElapsedGameTime.Milliseconds);
                if (!TrailDusts[i].Active)
                {
                    temp.Add(TrailDusts[i]);
                }
            }

            for (int i = 0; i < temp.Count; i++)
            {
                TrailDusts.Remove(temp[i]);
            }
            #endregion

            // Only Flying is handled; in other states the frame settings are left unchanged.
            switch (currentMoveState)
            {
                case (MoveState.Flying):

                    if (lastState != MoveState.Flying)
                        frameCount = 0;

                    currentFrameCount = FlyFrames;
                    currentFrameTexture = Fly;

                    lastState = MoveState.Flying;

                    break;
            }

            #region Drone Updater
            // Each drone ring grows by 0.2 per frame until it exceeds maxRingScale, is then marked
            // popped and shrinks by 0.2, and once at or below 1 it is clamped to 1 and finished.
            // With a maximum of 3, the ring rises to about 3.2, pops, and falls back to 1.
            for (int i = 0; i < Drones.Count; i++)
            {
                if (!Drones[i].hasFinished)
                {
                    if (Drones[i].ringScale > Drones[i].maxRingScale)
                    {
                        Drones[i].hasPopped = true;
                    }
                    if (!Drones[i].hasPopped)
                        Drones[i].ringScale += 0.2f;
                    else
                        Drones[i].ringScale -= 0.2f;
                    if (Drones[i].ringScale <= 1)
                    {
                        Drones[i].hasFinished = true;
                        Drones[i].ringScale = 1f;
                    }
                }

                // Position and follow behaviour update every frame, even after the ring animation
                // has finished.
                Drones[i].UpdateDrone(gameTime, offset);
                Drones[i].UpdateFollow(gameTime, PlayerControl.Move, Rotation, PlayerControl.GoToAva, playerPosition);
            }
            #endregion

            // Selects the cell in the strip: frame 3 reads x = 120.
            displayRect.X = 40 * frameCount;
            base.UpdatePlayer(gameTime, offset);
        }
    }
}
