namespace firefly
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (FireflyGame game = new FireflyGame())
            {
                game.Components.Add(new KeyboardGamePad(game));
                game.Run();
            }
        }
    }
#endif
}
