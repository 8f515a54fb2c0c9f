/*
 * Draw measures the message every frame and centres both text and background on the screen centre,
 * so the box fits any message. Because ScreenManager passes input only to the top screen, the
 * screens below get none until the box removes itself from the stack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace firefly
{
    /// <summary>
    /// A pop-up with a message over the screens below it. A closes it, and so does B when the box
    /// offers to cancel. It loads nothing until it is added to a screen manager.
    /// </summary>
    public class MessageBoxScreen : GameScreen
    {
        private string message;
        private bool includeCancel;
        private Texture2D background;

        /// <summary>
        /// Adds the OK usage line and offers no cancel, so only A closes it.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true, false)
        {
        }

        public MessageBoxScreen(string message, bool includeUsageText, bool includeCancel)
        {
            this.message = message;
            this.includeCancel = includeCancel;
            // The usage line becomes part of the message, so Draw measures and centres it with the
            // text.
            if (includeUsageText)
                this.message += includeCancel ? "\nA button = OK, B button = Cancel" : "\nA button = OK";
        }

        public override void LoadContent()
        {
            // Uses ScreenManager, which AddScreen sets before it calls this.
            background = ScreenManager.Game.Content.Load<Texture2D>("GUI\\pauseBG");
        }

        public override void HandleInput()
        {
            // Removing itself during update is allowed because ScreenManager walks a copy of its
            // list.
            if (InputManager.IsGamePadATriggered() || (includeCancel && InputManager.IsGamePadBTriggered()))
                ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Vector2 size = Fonts.Jobbernole24.MeasureString(message);
            // Example: text 200 by 40 centred at (640, 360) gives X 508, Y 324, width 264, height
            // 72, that is 32 pixels of margin at each side and 16 above and below.
            Rectangle backgroundRect = new Rectangle(
                (int)(GameProperties.ScreenCenterPoint.X - size.X / 2) - 32,
                (int)(GameProperties.ScreenCenterPoint.Y - size.Y / 2) - 16,
                (int)size.X + 64,
                (int)size.Y + 32);
            spriteBatch.Begin();
            spriteBatch.Draw(background, backgroundRect, Color.White);
            Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, message, GameProperties.ScreenCenterPoint, Color.White);
            spriteBatch.End();
        }
    }
}
