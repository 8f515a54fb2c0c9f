namespace firefly_data
{
    /// <summary>
    /// One level's map as content: its size in 20 pixel tiles, the collision grid row by row
    /// (1 is a wall) and the content path of its background texture.
    /// </summary>
    public class MapData
    {
        public int DataWidth;
        public int DataHeight;
        public int[] CollisionData;
        public string BackgroundTexturePath;
    }
}
