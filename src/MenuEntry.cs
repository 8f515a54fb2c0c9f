using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
	/// <summary>
	/// Helper class represents a single entry in a MenuScreen. By default this
	/// just draws the entry text string, but it can be customized to display menu
	/// entries in different ways. This also provides an event that will be raised
	/// when the menu entry is selected.
	/// </summary>
	
	internal class MenuEntry
	{
		/// <summary>
		/// The text rendered for this entry.
		/// </summary>
		private string text;
		
		protected SpriteFont spriteFont;
		protected Color selectedTextColor;

		/// <summary>
		/// The position at which to draw this entry.
		/// </summary>
		private Vector2 position;
		
		/// <summary>
		/// The description of this menu entry.
		/// </summary>
		private string description;

		/// <summary>
		/// Gets or sets the texture of this menu entry.
		/// </summary>
		private Texture2D texture;

		// Gets or sets the selected texture of this menu entry.
		private Texture2D selectedTexture;
        
		#region Properties
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public SpriteFont Font
		{
			get { return spriteFont; }
			set { spriteFont = value; }
		}

		public Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}
		
		public string Description
		{
			get {return description; }
			set {description = value; }
		}
		
		public Texture2D Texture
		{
			get {return texture; }
			set {texture = value; }
		}

		public Texture2D SelectedTexture
		{
			get {return selectedTexture; }
			set {selectedTexture = value; }
		}

		/// <summary>
		/// Event raised when the menu entry is selected.
		/// </summary>
		public event EventHandler<EventArgs> Selected;
		
		/// <summary>
		/// Method for raising the Selected event.
		/// </summary>
		protected internal virtual void OnSelectEntry()
		{
			// Selected is null when nothing has subscribed.
			if (Selected != null)
				Selected(this, EventArgs.Empty);
		}
		#endregion
        
		protected byte alphaSelect;
		protected int alphaCount;
		protected bool alphaCycle;
		protected Color selectedColor;

		/// <summary>
		/// Constructs a new menu entry with the specified text.
		/// </summary>
		public MenuEntry(string text)
		{
			// Setup alphaSelect
			alphaCount = 0;
			alphaCycle = true;
			alphaSelect = 225;

			// Setup colours
			selectedColor = new Color(255, 255, 255, 225);
			selectedTextColor = new Color(255, 255, 255);

			// Finally set the text
			this.text = text;
		}

		/// <summary>
		/// Updates the menu entry.
		/// </summary>
		public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
		{
		}
        
		/// <summary>
		/// Draws the menu entry. This can be overridden to customize the appearance.
		/// </summary>
		public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
		{
			// The pulse advances every third Draw call, so its speed follows the frame rate.
			alphaCount++;
			if (alphaCount % 3 == 0)
			{
				if (alphaCycle)
				{
					// Starting at 225, alpha falls in steps of 10 to 45, then rises to 235 and
					// turns back. It stays inside byte range, and a full cycle is 38 steps, or 114
					// draws.
					alphaSelect -= 10;
					if (alphaSelect < 50)
						alphaCycle = false;
				}
				else
				{
					alphaSelect += 10;
					if (alphaSelect > 225)
						alphaCycle = true;
				}
				// It resets at 10002, a multiple of 3, so the three-call rhythm continues from 0.
				if (alphaCount > 9999)
					alphaCount = 0;
			}
			// Only the selection overlay pulses. The text colour is not affected.
			selectedColor.A = alphaSelect;

			// Set colour depending on selection
			Color colour = isSelected ? selectedTextColor : Fonts.TitleColor;

			// we need to draw
			// This batch is used without Begin or End, so the caller must have begun it.
			SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
			
			if (texture != null) {
				spriteBatch.Draw( texture, position, Color.White );
				// When the entry has a texture and is drawn selected, SelectedTexture must also be
				// set.
				if (isSelected)
					spriteBatch.Draw(selectedTexture, position, selectedColor );
				
				// Width and Vector of the string to be centered by when writing onto the button
				if ( spriteFont != null && !string.IsNullOrEmpty(text) )
				{
					Vector2 size = spriteFont.MeasureString(text);
					// Floor keeps the text on whole pixels. A 200-pixel button with 75-pixel text
					// gives an offset of 62.
					Vector2 offset = new Vector2((float)Math.Floor((texture.Width - size.X) / 2), 
					                             (float)Math.Floor((texture.Height - size.Y) / 2));
					spriteBatch.DrawString(spriteFont, text, position + offset,           
					                       colour);
				}
			} else if ( spriteFont != null && !string.IsNullOrEmpty(text) ) {
				// Without a texture, the text starts at Position and is not centred.
				spriteBatch.DrawString(spriteFont, text, position, 
				                       colour);
			}

		}

		/// <summary>
		/// Queries how much space this menu entry requires.
		/// </summary>
		public virtual int GetHeight(MenuScreen screen)
		{
			// Requires Font to be set.
			return Font.LineSpacing;
		}
	}
}
