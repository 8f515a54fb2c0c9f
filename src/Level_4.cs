/*
 * Builds level 4: it loads the map, derives the collision grid from it, then sets the animation,
 * avatar start, background texture, level size and light-source area, and starts the view with a
 * vertical offset of -900.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
    public class Level_4: Level
    {
        public Level_4(ContentManager content)
        {
            MapData = LevelLoader.LoadLevel(4, content);  //Mapdata
            MapTexture = new Texture2D[2];
            // The grid is built from the map loaded just above, so MapData must be set first.
            collisionData = LevelLoader.CreateCollisionDataGrid(MapData, MapData.DataWidth, MapData.DataHeight);
            //Level Animation
            LevelAnimation = new Level_4_Animation();
            //AvaStartPos
            AvaStartPosition = new Vector2(2350, 1034);
            mapTexture[0] = content.Load<Texture2D>(mapData.BackgroundTexturePath);//Hintergrund
            SetLevelSize(MapData.DataWidth, MapData.DataHeight); //Level Größe
            //LightSource
            LightSourceRect = new Rectangle(2380, 1410, 190, 190);

            offset.Y = -900;
        }
    }
}
