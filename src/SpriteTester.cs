/*
 * Shows the level one background with a rotating monkey sprite. The left stick moves the monkey
 * horizontally, the right stick sets its angle, and a 150 ms timer cycles four 200-pixel walk
 * frames. LoadContent must run before Draw, since it creates the level and texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace firefly {
	public class SpriteTester : DrawableGameComponent
	{

		Level levelOne;
		private Random random;
		private Texture2D MonkeyWalk;
		private Rectangle MonkeyDisplayRect = new Rectangle (0, 0, 200, 200);
		private int frameCountCloud = 0;
		private Vector2 MonkeyPosition = new Vector2(500f,100f);
		private Vector2 Origin = new Vector2(100f, 100f);
		private float Rotation = 0f;
		private float MonkeyElapsed = 0f;
		private float TimePerWalkFrame = 150f;
		private int frameCount = 0;

		public SpriteTester(Game game): base( game )
		{
			random = new Random ();
		}
		
		
		protected override void LoadContent()
		{
			ContentManager content = Game.Content;
			levelOne = new Level_1 (content);
			MonkeyWalk = content.Load<Texture2D>("Character\\Monkey\\MonkeyWalk");
			base.LoadContent();
		}
		public override void Draw(GameTime gameTime)

		{
			// A new batch is created and disposed each frame.
			SpriteBatch spriteBatch = new SpriteBatch (GraphicsDevice);

			spriteBatch.Begin();
			spriteBatch.Draw(levelOne.MapTexture[0], Vector2.Zero, Color.White);
			spriteBatch.Draw (MonkeyWalk, MonkeyPosition, MonkeyDisplayRect, Color.White, Rotation,
			                 Origin, 1f, SpriteEffects.None, 0f);
			spriteBatch.End();
			spriteBatch.Dispose();

			base.Draw( gameTime );
		}

		public override void Update(GameTime gameTime)

		{

			MonkeyElapsed += gameTime.ElapsedGameTime.Milliseconds;

			GamePadState pad1 = GamePad.GetState(GameProperties.controllingPlayer);

			Vector2 leftStick = pad1.ThumbSticks.Left;
			Vector2 rightStick = pad1.ThumbSticks.Right;
			
			// Non-short-circuit |. Rotation changes whenever either stick axis is non-zero, so a
			// released stick keeps the last angle.
			if (!( rightStick.X == 0) | !(rightStick.Y == 0))
			{
				// Adding pi flips the angle: stick straight up, (0, 1), gives Atan2 of 0, so the
				// rotation is pi.
				Rotation = (float)Math.Atan2(rightStick.X, rightStick.Y) + (float)Math.PI;
			}
			
			// Up to 4.4 pixels per update at full tilt; there is no vertical movement.
			MonkeyPosition.X += leftStick.X*4.4f;
			
			if (MonkeyElapsed > TimePerWalkFrame)
			{
				frameCount++;
				frameCountCloud++;

				// Keep the Frame betwwen 0 and the total frames, minus one.
				if (frameCount > 3)
					frameCount = 0;
				if (frameCountCloud > 4)
					frameCountCloud = 0;

				MonkeyElapsed = 0;
				// Frames 0 to 3 map to source X 0, 200, 400 and 600.
				MonkeyDisplayRect.X = 200 * frameCount;
			}

			base.Update( gameTime );
		}
	}
}
