/*
 * Builds the second level: loads map 2, derives the collision grid from its size, and sets the
 * start position, background texture, level size, light-source rectangle and a vertical offset of
 * -900.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace firefly
{
    public class Level_2 : Level
    {
        public Level_2(ContentManager content)
        {

            this.MapData = LevelLoader.LoadLevel(2, content);
            this.MapTexture = new Texture2D[2];
            // Reads MapData, so it must come after the LoadLevel call.
            this.collisionData = LevelLoader.CreateCollisionDataGrid(this.MapData, this.MapData.DataWidth, this.MapData.DataHeight);

            this.LevelAnimation = new Level_2_Animation();

            this.AvaStartPosition = new Vector2(1543f, 1234f);

            this.mapTexture[0] = content.Load<Texture2D>(this.mapData.BackgroundTexturePath);
            this.SetLevelSize(this.MapData.DataWidth, this.MapData.DataHeight);

            this.LightSourceRect = new Rectangle(1290, 1050, 170, 170);
            offset.Y = -900f;

        }
    }
}
