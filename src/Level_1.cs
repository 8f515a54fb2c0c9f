/*
 * Builds level one from map data index 1: a collision grid of the map's own size, a background in
 * slot 0 of a two-slot texture array, a start position, light rectangle and starting vertical
 * offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
    public class Level_1 : Level
    {
        public Level_1(ContentManager content)
        {
            MapData = LevelLoader.LoadLevel(1, content);
            MapTexture = new Texture2D[2];
            collisionData = LevelLoader.CreateCollisionDataGrid(MapData, MapData.DataWidth, MapData.DataHeight);
            LevelAnimation = new Level_1_Animation();
            AvaStartPosition = new Vector2(383f, 2188f);
            // Must follow the array allocation above; slot 1 is left empty.
            mapTexture[0] = content.Load<Texture2D>(mapData.BackgroundTexturePath);
            SetLevelSize(MapData.DataWidth, MapData.DataHeight);
            LightSourceRect = new Rectangle(191, 1968, 170, 170);
            offset.Y = -900f;

        }
    }
}
