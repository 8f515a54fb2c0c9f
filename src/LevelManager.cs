namespace firefly
{
    /// <summary>
    /// The level the player has reached in the current scene. Each level asks for more free
    /// fireflies and one bat more than the last.
    /// </summary>
    public static class LevelManager
    {
        public static int CurrentLevel = 1;
        public static int StartFlies = 20;
        public static int MaxTotalFirefliesOnScreen = 60;
        public static int ScorePerLevelChange = 1000;

        public static int CurrentFireflies
        {
            get { return StartFlies + 2 * (CurrentLevel - 1); }
        }

        public static int CurrentBats
        {
            get { return CurrentLevel; }
        }

        public static void NextLevel()
        {
            CurrentLevel++;
        }

        public static void Reset()
        {
            CurrentLevel = 1;
        }
    }
}
