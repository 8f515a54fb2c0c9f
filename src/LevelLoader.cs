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
    public static class LevelLoader
    {
        /// <summary>
        /// An index outside 1 to 4 returns a new empty MapData, not null.
        /// </summary>
        public static MapData LoadLevel(int index, ContentManager content) {
            switch (index) {
                case 1:
                    return content.Load<MapData>("Levels\\1\\Level_1");
                case 2:
                    return content.Load<MapData>("Levels\\2\\Level_2");
                case 3:
                    return content.Load<MapData>("Levels\\3\\Level_3");
                case 4:
                    return content.Load<MapData>("Levels\\4\\Level_4");
            }
            return new MapData();
        }

        /// <summary>
        /// width must be at least DataWidth and height at least DataHeight, because the loops use
        /// mapData's sizes. CollisionData is read row by row: with a width of 4, element 6 lands at [2, 1].
        /// </summary>
        public static int[,] CreateCollisionDataGrid(MapData mapData, int width, int height) {
            int[,] gridData = new int[width, height];
            int counter = 0;
            for (int i = 0; i < mapData.DataHeight; i++) {
                for (int a = 0; a < mapData.DataWidth; a++) {
                    gridData[a, i] = mapData.CollisionData[counter];
                    counter++;
                }
            }
            return gridData;
        }
    }
}
