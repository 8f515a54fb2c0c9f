/*
 * Drives level 3's pulsing moon. LoadContent places the light ring and level text, loads the
 * brightness shader and moon texture, starts the music and spawns the starting drones. Each
 * UpdateAnimation call moves the shader's Intensity one step, and DrawForeground draws the moon
 * through that shader, shifted by the scroll offset. LoadContent must run first, since both other
 * methods use the loaded effect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
    public class Level_3_Animation : LevelAnimation
    {
        private Texture2D Moon;
        private Vector2 MoonPosition = new Vector2(1920, 962);
        /// <summary>
        /// Starts below the 1.2 minimum with wayUp true, so it first climbs into range, then swings
        /// between 1.2 and 1.5 by 0.002 per update, about 150 updates per sweep.
        /// </summary>
        private float MoonIntensity = 1.1f;
        private Effect LightEffect;
        private float ElapsedTime = 0;
        private bool wayUp = true;
        private float maxIntensity = 1.5f;
        private float minIntesity = 1.2f;
        private float intensityInc = 0.002f;
        private Random random = new Random();

        public override void LoadContent(ContentManager c)
        {
            LightSourceRingPosition = new Vector2(2265, 1135 +5);
            LevelTextPosition = new Vector2(2265, LightSourceRingPosition.Y-110);
            LightEffect = c.Load<Effect>("Effects\\Bright");
            LightEffect.Parameters["Intensity"].SetValue(MoonIntensity);
            Moon = c.Load<Texture2D>("Levels\\3\\Moon");
            AudioManager.PlayMusic("Level_3");
            for (int x = 0; x < LevelManager.StartFlies; x++)
                DroneManager.AddDrone(new Vector2(random.Next(50,3000), random.Next(50,1200)), x % 6);
            base.LoadContent(c);
        }
        public override void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Immediate sort mode draws the sprite at once, so the effect pass begun below applies
            // to it.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
            LightEffect.Begin();
            LightEffect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(Moon, MoonPosition+Offset, Color.White);
            LightEffect.CurrentTechnique.Passes[0].End();
            LightEffect.End();
            spriteBatch.End();
            base.DrawForeground(gameTime, spriteBatch);
        }
        public override void DrawBackground(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.DrawBackground(gameTime, spriteBatch);
        }
        public override void UpdateAnimation(GameTime gameTime, Vector2 offset)
        {
            Offset = offset;
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            // Direction flips only when a bound is reached or passed, so the intensity can pass a
            // bound by up to one step before turning back.
            if (MoonIntensity <= minIntesity)
            {
                wayUp = true;
            }
            else if (MoonIntensity >= maxIntensity)
            {
                wayUp = false;
            }
            if (wayUp)
                MoonIntensity += intensityInc;
            else
                MoonIntensity -= intensityInc;
            LightEffect.Parameters["Intensity"].SetValue(MoonIntensity);
            base.UpdateAnimation(gameTime, offset);
        }
    }
}
