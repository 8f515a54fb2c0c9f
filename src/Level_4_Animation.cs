/*
 * Animates level four's scenery. Loading places the light ring and level text, loads the woods
 * light image and Bright shader, starts the level music and scatters the starting free drones.
 * Each update stores the scroll offset and steps the woods light's glow, and each foreground draw
 * paints that image through the shader at the current glow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace firefly {
    public class Level_4_Animation : LevelAnimation {

        Vector2 WoodsLightPosition = new Vector2(1100, 906);
        Texture2D WoodsLight;
        /// <summary>
        /// Starts at 1.1, below minIntesity, so the glow first climbs for about 110 updates to
        /// reach 2.2; from then on it swings between 1.5 and 2.2 only.
        /// </summary>
        private float WoodsLightIntensity = 1.1f;
        Effect LightEffect;
        float ElapsedTime = 0;

        Random random = new Random();
        bool wayUp = true;
        float maxIntensity = 2.2f;
        float minIntesity = 1.5f;
        float intensityInc = .01f;

        public override void LoadContent(ContentManager c) {
            LightSourceRingPosition = new Vector2(2475, 1505);
            LevelTextPosition = new Vector2(2475, 1315);


            LightEffect = c.Load<Effect>(@"Effects\Bright");
            LightEffect.Parameters["Intensity"].SetValue(WoodsLightIntensity);

            WoodsLight = c.Load<Texture2D>(@"Levels\4\WoodsLight");

            AudioManager.PlayMusic(@"Level_4");

            // Same spread as level one: X 50 to 2999, Y 50 to 1199, and the second argument cycles
            // 0 through 5.
            for (int i = 0; i < LevelManager.StartFlies; i++)
                DroneManager.AddDrone(new Vector2(random.Next(50, 3000), random.Next(50, 1200)), i%6);
            base.LoadContent(c);
        }

        public override void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch) {
            // Immediate sort is used so the sprite is drawn inside the effect pass that was begun
            // below, rather than being flushed later.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
            LightEffect.Begin();
            LightEffect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(WoodsLight, WoodsLightPosition + Offset, Color.White);
            LightEffect.CurrentTechnique.Passes[0].End();
            LightEffect.End();
            spriteBatch.End();

            base.DrawForeground(gameTime, spriteBatch);
        }

        public override void DrawBackground(GameTime gameTime, SpriteBatch spriteBatch) {
            
            base.DrawBackground(gameTime, spriteBatch);
        }

        public override void UpdateAnimation(GameTime gameTime, Vector2 offset) {
            Offset = offset;
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            
            // Checking the bounds before stepping lets the glow pass either bound by at most one
            // 0.01 step before it reverses.
            if (WoodsLightIntensity <= minIntesity) {
                wayUp = true;
            }
            else if (WoodsLightIntensity >= maxIntensity) {
                wayUp = false;
            }

            if (wayUp) WoodsLightIntensity += intensityInc;
            else WoodsLightIntensity -= intensityInc;

            LightEffect.Parameters["Intensity"].SetValue(WoodsLightIntensity);
            
            base.UpdateAnimation(gameTime, offset);
        }
    }
}
