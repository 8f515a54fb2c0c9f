using Microsoft.Xna.Framework;

namespace firefly
{
    /// <summary>
    /// One layer of the screen stack, such as a menu or a message box.
    /// </summary>
    public abstract class GameScreen
    {
        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// True while this screen is on top and takes input.
        /// </summary>
        public bool IsActive { get; private set; }

        public virtual void LoadContent()
        {
        }

        public virtual void HandleInput()
        {
        }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            IsActive = !otherScreenHasFocus;
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}
