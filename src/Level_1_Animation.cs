/*
 * Animates level one's scenery. Loading fetches the foreground, lamp post and Bright shader,
 * starts the level music and scatters the starting free drones. Each update stores the scroll
 * offset and moves the lamp post's glow one step up or down. Each foreground draw paints the
 * foreground, then the lamp post through the shader at that glow. UpdateAnimation must run before
 * a draw for the drawn positions to follow the scroll.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace firefly
{
    public class Level_1_Animation : LevelAnimation
    {
        Vector2 Origin = new Vector2(200, 200);
        float ElapsedTime = 0;

        Vector2 LampPostPosition = new Vector2(91, 1828);
        /// <summary>
        /// Current glow sent to the shader's Intensity parameter; it starts equal to minIntesity,
        /// so the first update sees the floor and begins climbing.
        /// </summary>
        private float LampPostIntensity = .85f;
        Effect LampPostEffect;

        Texture2D Cloud;
        Texture2D LampPost;
        Texture2D Forground;
        Vector2 ForgroundOffset = new Vector2(0, 788);

        Random random = new Random();
        /// <summary>
        /// Glow direction. Steps happen per update, not per elapsed millisecond, so at 0.01 a step
        /// the glow takes about 115 updates to rise from 0.85 to 2 and about as many to fall back.
        /// </summary>
        bool wayUp = true;
        float maxIntensity = 2f;
        float minIntesity = .85f;
        float intensityInc = .01f;

        Color ClearColor = new Color(38, 18, 45, 255);

        float timePerAdd = 1000;

        public override void LoadContent(ContentManager c) {
            LightSourceRingPosition = new Vector2(276, 2053);
            LevelTextPosition = new Vector2(276, 1900);
            Cloud = c.Load<Texture2D>(@"Levels\1\Cloud1");
            Forground = c.Load<Texture2D>(@"Levels\1\FireflyForeground");
            LampPost = c.Load<Texture2D>(@"Levels\1\LampPost");
            LampPostEffect = c.Load<Effect>(@"Effects\Bright");
            LampPostEffect.Parameters["Intensity"].SetValue(LampPostIntensity);

            AudioManager.PlayMusic(@"Level_1");

            // Spawns StartFlies drones at X 50 to 2999 and Y 50 to 1199, since Next excludes its
            // upper bound; the second argument cycles 0 through 5.
            for (int i = 0; i < LevelManager.StartFlies; i++)
                DroneManager.AddDrone(new Vector2(random.Next(50, 3000), random.Next(50, 1200)), i%6);
            
            base.LoadContent(c);
        }

        public override void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch) {
            
            // Drawn in its own batch first so the lamp post below lands on top of it.
            spriteBatch.Begin();
            spriteBatch.Draw(Forground, ForgroundOffset + Offset, Color.White);
            spriteBatch.End();

            // Immediate mode makes the draw happen while the effect pass is active.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
            LampPostEffect.Begin();
            LampPostEffect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(LampPost, LampPostPosition + Offset, Color.White);
            LampPostEffect.CurrentTechnique.Passes[0].End();
            LampPostEffect.End();
            spriteBatch.End();

            base.DrawForeground(gameTime, spriteBatch);
        }

        public override void UpdateAnimation(GameTime gameTime, Vector2 offset) {
            Offset = offset;
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            if (ElapsedTime > timePerAdd) {
                ElapsedTime -= timePerAdd;
            }

            
            // The bounds are tested before stepping, so the glow can pass a bound by up to one
            // step before it turns.
            if (LampPostIntensity <= minIntesity) {
                wayUp = true;
            }
            else if (LampPostIntensity >= maxIntensity) {
                wayUp = false;
            }

            if(wayUp) LampPostIntensity += intensityInc;
            else LampPostIntensity -= intensityInc;

            LampPostEffect.Parameters["Intensity"].SetValue(LampPostIntensity);            

            base.UpdateAnimation(gameTime, offset);
        }
 
    }
}
