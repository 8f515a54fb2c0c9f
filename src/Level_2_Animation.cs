/*
 * Animates level 2. On load it places the ring and level text, loads the Bright shader and
 * city-lights texture, starts the level music and scatters the starting drones. Each update moves
 * the shader intensity back and forth between 1.1 and 2.0, and the foreground draws the city
 * lights additively through that shader.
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
    public class Level_2_Animation : LevelAnimation
    {
        /// <summary>
        /// Used only for the random starting positions of drones.
        /// </summary>
        Random random = new Random();
        //City lights animation

        //City Lights itself
        private Texture2D CityLights;
        /// <summary>
        /// A world position; Offset is added at draw time so the lights scroll with the level.
        /// </summary>
        private Vector2 CityLightsPosition = new Vector2(0, 930);
        Effect LightEffect;
        float CityLightsIntensity = 1.1f;

        float ElapsedTime = 0f;

        /// <summary>
        /// Direction of the pulse: 0.01 per frame means about 90 frames each way across the range
        /// from 1.1 to 2.0.
        /// </summary>
        bool wayUp = true;
        float maxIntensity = 2.0f;
        float minIntesity = 1.1f;
        float intensityInc = 0.01f;
        public override void LoadContent(ContentManager c)
        {
            LightSourceRingPosition = new Vector2(1375, 1135);
            LevelTextPosition = new Vector2(1375, 950);

            //Glow effect
            LightEffect = c.Load<Effect>(@"Effects\Bright");
            LightEffect.Parameters["Intensity"].SetValue(CityLightsIntensity);

            CityLights = c.Load<Texture2D>(@"Levels\2\CityLights");

            AudioManager.PlayMusic("Level_2");
            // One drone per starting fly, at x 50–2999 and y 50–1199, with colour indexes cycling
            // 0–5.
            for (int i = 0; i < LevelManager.StartFlies; i++)
                DroneManager.AddDrone(new Vector2(random.Next(50, 3000), random.Next(50, 1200)), (i % 6));

            base.LoadContent(c);
        }

        public override void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Immediate sort, so the Bright pass applies to the city-lights draw.
            spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Immediate, SaveStateMode.None);
            LightEffect.Begin();
            LightEffect.CurrentTechnique.Passes[0].Begin();

            spriteBatch.Draw(CityLights, CityLightsPosition + Offset, Color.White);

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

            // Flipping the direction at either bound keeps the intensity within about one step of
            // the range.
            if (CityLightsIntensity <= minIntesity)
            {
                wayUp = true;
            }
            else if (CityLightsIntensity >= maxIntensity)
            {
                wayUp = false;
            }

            if (wayUp)
                CityLightsIntensity += intensityInc;
            else
                CityLightsIntensity -= intensityInc;

            //set effect intensity
            LightEffect.Parameters["Intensity"].SetValue(CityLightsIntensity);

            base.UpdateAnimation(gameTime, offset);
        }
    }
}
