namespace firefly
{
    /// <summary>
    /// Which screen of the game is showing.
    /// </summary>
    public enum GameState
    {
        DWLogo,
        MenuFadeIn,
        SelectController,
        MainMenu,
        SelectScene,
        HowToPlay,
        HighScore,
        Credits,
        Buy,
        Paused,
        Playing,
        GameOver
    }

    public enum MainMenuState
    {
        Main,
        Options
    }

    public enum HighScoreType
    {
        Local,
        Network
    }

    /// <summary>
    /// Indexes the scene arrays of the scene select menu, so the values run 0 to 3.
    /// </summary>
    public enum FireflyScenes
    {
        ItalianLake = 0,
        Something1 = 1,
        Something2 = 2,
        Something3 = 3
    }

    public enum FireflyStyle
    {
        Butterfly,
        Firefly
    }

    public enum ActiveState
    {
        Alive
    }

    public enum MoveState
    {
        Flying
    }

    public enum DirectionVertical
    {
        Up,
        Down
    }

    public enum DirectionHorizontal
    {
        Left,
        Right
    }
}
