/*
 * Animates a level's light-source effect: a ring that grows to its maximum and shrinks back, plus
 * light-blast particles that shrink and age until inactive and are then dropped. UpdateAnimation
 * changes the scales and particle state once per frame. DrawForeground draws everything shifted by
 * Offset and shows a "Level!" caption while any particle remains. Setting LightSourceRingOut
 * starts the ring, and the update clears the flag at the top.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace firefly
{
    public class LevelAnimation
    {
        public Vector2 LightSourceRingPosition;
        public Vector2 LevelTextPosition;
        public Vector2 Offset = new Vector2();
        public Vector2 LightSourceOrigin = new Vector2(40, 40);

        public Texture2D LightSourceRing;
        public Texture2D LightBlastTexture;

        /// <summary>
        /// Grows by 0.2 per update, so it reaches 7.8 after about 39 updates, then shrinks back by
        /// the same step.
        /// </summary>
        public float LightSourceRingScale = 0;
        public float LightSourceRingMaxScale = 7.8f;
        public float LightSourceRingScaleInc = .2f;
        public bool LightSourceRingOut = false;

        public List<Particle> LightList = new List<Particle>();
        public List<Particle> LightListToRemove = new List<Particle>();

        public virtual void LoadContent(ContentManager c)
        {
            LightSourceRing = c.Load<Texture2D>("Character\\Firefly\\Ring");
            LightBlastTexture = c.Load<Texture2D>("Levels\\LightSourceBlast");
        }

        public virtual void UpdateAnimation(GameTime gameTime, Vector2 offset)
        {            
            if (LightSourceRingOut)
            {                
                // The flag is cleared only after the scale reaches the maximum, so shrinking
                // starts one update later.
                if (LightSourceRingScale < LightSourceRingMaxScale)
                {
                    LightSourceRingScale += this.LightSourceRingScaleInc;
                }
                else
                    LightSourceRingOut = false;

            }
            else
            {
                if (LightSourceRingScale > 0)
                {
                    LightSourceRingScale -= this.LightSourceRingScaleInc;
                }
            }
            for (int i =0; i<LightList.Count;i++)
            {

                // Scale drops by 0.005 per update regardless of elapsed time, while aging uses
                // milliseconds.
                if (LightList[i].Scale > 0)
                    LightList[i].Scale-=.005f;

                LightList[i].Update(gameTime.ElapsedGameTime.Milliseconds);

                // Inactive particles are removed after the loop, so LightList indices stay fixed
                // while it is walked.
                if (!LightList[i].Active)
                {
                    LightListToRemove.Add(LightList[i]);
                }
            }

            for (int i = 0; i < LightListToRemove.Count; i++)
            {
                LightList.Remove(LightListToRemove[i]);
            }
        }

        /// <summary>
        /// Draws nothing here; derived animations may override it.
        /// </summary>
        public virtual void DrawBackground(GameTime gameTime, SpriteBatch spriteBatch)
        {

        }
        public virtual void DrawForeground(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(
                LightSourceRing,
                this.LightSourceRingPosition+Offset,
                null,
                Color.White,
                0,
                LightSourceOrigin, 
                this.LightSourceRingScale,
                SpriteEffects.None,
                0);

            for (int i = 0; i < LightList.Count; i++)
            {
                spriteBatch.Draw(
                    LightBlastTexture, 
                    LightList[i].Position + Offset, 
                    null,
                    Color.White,
                    LightList[i].Rotation,
                    Vector2.Zero, 
                    LightList[i].Scale, 
                    SpriteEffects.None,
                    0);                           
            }
            if(this.LightList.Count>0)
            {
                Fonts.DrawCenteredText(spriteBatch,Fonts.Jobbernole24,"Level!", this.LevelTextPosition + Offset, Color.White);
            }
            spriteBatch.End();
        }


    }
}
