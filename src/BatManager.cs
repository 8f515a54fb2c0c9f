/*
 * Keeps a static list of bats and drives all of them. MaintainBatList tops the list up by one bat
 * per call, and AddBat picks the bat type from the current level. UpdateBats and DrawBats pass
 * over the list each frame, and SlowBats pushes bats away from the firefly. LoadContent must run
 * before any bat is added, since AddBat hands the loaded textures to each new bat.
 */
using System;
using System.Collections.Generic;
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
    public class BatManager
    {
        static Texture2D BatTexture;
        static Texture2D NeonBatTexture;
        static Texture2D EvilBatTexture;

        public static System.Random random = new System.Random();
        public static List<Bat> BatList = new List<Bat>();

        public static void LoadContent(ContentManager c)
        {
            BatTexture = c.Load<Texture2D>("Character\\Bat\\Bat");
            NeonBatTexture = c.Load<Texture2D>("Character\\Bat\\NeonBat");
            EvilBatTexture = c.Load<Texture2D>("Character\\Bat\\EvilBat");
        }

        public static void DrawBats(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // One Begin/End pair covers every bat; each draws its Fly sheet through its own
            // DisplayRect frame, rotated about its origin.
            for (int i = 0; i < BatList.Count; i++)
                spriteBatch.Draw(
                            BatList[i].Fly,                          
                            BatList[i].ScreenPosition,               
                            BatList[i].DisplayRect,                  
                            Color.White,                    
                            BatList[i].Rotation,                    
                            BatList[i].Origin,                       
                            1f,                         
                            SpriteEffects.None,                      
                            0);                                        
            spriteBatch.End();
        }

        public static void UpdateBats(GameTime gameTime, Vector2 offset, Vector2 fireflyPos)
        {
            for (int i = 0; i < BatList.Count; i++)
                BatList[i].UpdateBat(gameTime, offset, fireflyPos);
        }

        public static void SlowBats(Vector2 fireflyPos)
        {
            for (int i = 0; i < BatList.Count; i++)
            {
                // Bats that are already fleeing are skipped, so repeat calls during the glow
                // neither restart their 500 ms timer nor pick a new heading.
                if (!BatList[i].glowAway)
                {
                    BatList[i].glowAway = true;
                    // The upper bound of Random.Next is exclusive: a bat left of the firefly gets
                    // -3, -2 or -1, and one at or right of it gets 1, 2 or 3, so each axis points
                    // away.
                    if (BatList[i].BatPosition.X < fireflyPos.X)
                    {
                        BatList[i].Direction.X = random.Next(-3, 0);
                    }
                    else
                    {
                        BatList[i].Direction.X = random.Next(1, 4);
                    }
                    if (BatList[i].BatPosition.Y < fireflyPos.Y)
                    {
                        BatList[i].Direction.Y = random.Next(-3, 0);
                    }
                    else
                    {
                        BatList[i].Direction.Y = random.Next(1, 4);

                    }
                }
            }
        }
        public static void AddBat(Vector2 position, int colorIndex)
        {

            // The divisible-by-3 check comes first, so a level divisible by both, such as 12, gets
            // neon bats; level 8 gets evil bats, 7 plain ones, and 0 neon ones.
            if (LevelManager.CurrentLevel % 3 == 0)
                BatList.Add(new NeonBat(position, NeonBatTexture));
       
            else if(LevelManager.CurrentLevel%4 ==0)
                BatList.Add(new EvilBat(position, EvilBatTexture));

            else
                BatList.Add(new Bat(position, BatTexture));
        }

        public static void MaintainBatList()
        {
            if (BatList.Count < LevelManager.CurrentBats)
            {

                // Spawns at most one bat per call, at a random X from 50 to 2999 and 40 pixels
                // above the top; the bat's bounds check then sets its Y heading to 3.6, so it
                // flies down into the area.
                int x = random.Next(50, 3000);

                AddBat(new Vector2(x, -40), x % 6);
            }
        }
    }
}
