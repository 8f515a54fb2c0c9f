using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace firefly
{
    /// <summary>
    /// Keeps the stack of screens: all of them update and draw, bottom first, and only the
    /// screen on top handles input.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private List<GameScreen> screens = new List<GameScreen>();
        private SpriteBatch spriteBatch;
        private bool isInitialized;

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            isInitialized = true;
            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        /// <summary>
        /// A screen added after the manager has loaded its content loads its own at once.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            if (isInitialized)
                screen.LoadContent();
            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            screens.Remove(screen);
        }

        public override void Update(GameTime gameTime)
        {
            // A screen may add or remove screens while it updates, so a copy is walked.
            List<GameScreen> screensToUpdate = new List<GameScreen>(screens);
            bool otherScreenHasFocus = false;
            for (int i = screensToUpdate.Count - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];
                screen.Update(gameTime, otherScreenHasFocus, otherScreenHasFocus);
                if (!otherScreenHasFocus)
                {
                    screen.HandleInput();
                    otherScreenHasFocus = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
                screen.Draw(gameTime);
        }
    }
}
