/*
 * Builds level 3: loads its map data, collision grid, animation and background, sets the avatar
 * start and the light-source area, and sizes the level before starting the view 900 pixels down.
 */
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
    public class Level_3:Level
    {
        public Level_3(ContentManager content)
        {
            MapData = LevelLoader.LoadLevel(3, content);
            MapTexture = new Texture2D[2];
            collisionData = LevelLoader.CreateCollisionDataGrid(MapData, MapData.DataWidth, MapData.DataHeight);
            LevelAnimation = new Level_3_Animation();
            AvaStartPosition = new Vector2(2043,1034);

            mapTexture[0] = content.Load<Texture2D>(mapData.BackgroundTexturePath);       
            // Must come after MapData is loaded, since its width and height in tiles set the
            // scroll limits.
            this.SetLevelSize(MapData.DataWidth, MapData.DataHeight);
            LightSourceRect = new Rectangle(2205,1090,125,125);
            offset.Y = -900;            
        }
    }
}
