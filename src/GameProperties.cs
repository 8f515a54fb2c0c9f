using Microsoft.Xna.Framework;

namespace firefly
{
    /// <summary>
    /// Settings, texts and shared values of the whole game.
    /// </summary>
    public static class GameProperties
    {
        public static Vector2 ScreenCenterPoint;
        public static Rectangle TitleSafeRect;
        public static SaveGameData SaveGameData = new SaveGameData();

        #region Options
        public static bool AvaCommentary = true;
        public static bool SoundEffects = true;
        public static FireflyStyle FireflyStyle = FireflyStyle.Butterfly;
        #endregion

        /// <summary>
        /// The player chosen on the "Press A" screen; it is the one InputManager reads.
        /// </summary>
        public static PlayerIndex controllingPlayer
        {
            get { return InputManager.controllingPlayer; }
        }

        /// <summary>
        /// A cashed-in firefly of colour i scores (i + 1) times this.
        /// </summary>
        public static int scoreIncrement = 10;

        /// <summary>
        /// The names of the 45 scores a new save game starts with.
        /// </summary>
        public static string[] defaultScoreNames = {
            "Ava", "Lumen", "Glimmer", "Nova", "Spark", "Ember", "Flicker", "Twinkle", "Beacon",
            "Halo", "Lantern", "Glow", "Shimmer", "Dusk", "Dawn", "Moth", "Cricket", "Willow",
            "Fern", "Reed", "Brook", "Pebble", "Clover", "Maple", "Hazel", "Juniper", "Aspen",
            "Birch", "Sorrel", "Thistle", "Bramble", "Marsh", "Meadow", "Heath", "Cedar", "Rowan",
            "Sage", "Linden", "Alder", "Poppy", "Tansy", "Yarrow", "Briar", "Moss", "Ivy" };

        /// <summary>
        /// The help line under each options entry, in the order of the entries.
        /// </summary>
        public static string[] OptionsMessage = {
            "Ava comments on your level ups and losses.",
            "Turns the sound effects on or off.",
            "Shares your scores with other players over LIVE.",
            "Choose how Ava and the fireflies look." };

        public static string[] SceneNames = { "Italian Lake", "City Park", "River", "Cottage" };

        public static string DemoOnlyMessage = "Get the full version to play this scene.";

        public static string HowToPlayString = "Gather the fireflies and fly them into the light to score.\nAvoid the bats: every bite costs Vita.";

        /// <summary>
        /// One colour for each firefly colour index 0 to 6.
        /// </summary>
        public static Color[] FireflyColors = {
            new Color(255, 255, 140), new Color(140, 255, 120), new Color(120, 200, 255),
            new Color(255, 140, 120), new Color(220, 140, 255), new Color(255, 190, 80),
            new Color(120, 255, 240) };

        public static Color VitaColor = new Color(220, 60, 60);
        public static Color DashColor = new Color(80, 160, 255);
    }
}
