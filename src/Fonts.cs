using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace firefly
{
    /// <summary>
    /// Static class containing all fonts and common methods regarding text formatting
    /// </summary>
    static class Fonts
    {
        public static readonly Color CountColor = new Color(79, 24, 44);
        public static readonly Color TitleColor = new Color(255, 255, 255);
        public static readonly Color CaptionColor = new Color(228, 168, 57);
        public static readonly Color HighlightColor = new Color(223, 206, 148);
        public static readonly Color DisplayColor = new Color(255, 255, 255);
        public static readonly Color DescriptionColor = new Color(0, 0, 0);
        public static readonly Color RestrictionColor = new Color(0, 0, 0);
        public static readonly Color ModifierColor = new Color(0, 0, 0);
        public static readonly Color MenuSelectedColor = new Color(109, 219, 247);

        private static SpriteFont highScoreFont;
        private static SpriteFont jobbernole18;
        private static SpriteFont jobbernole24;
        private static SpriteFont jobbernole32;
        private static SpriteFont jobbernole36;
        private static SpriteFont jobbernole48;

        public static SpriteFont HighScoreFont
        {
            get { return highScoreFont; }
        }

        public static SpriteFont Jobbernole18
        {
            get { return jobbernole18; }
        }

        public static SpriteFont Jobbernole24
        {
            get { return jobbernole24; }
        }

        public static SpriteFont Jobbernole32
        {
            get { return jobbernole32; }
        }

        public static SpriteFont Jobbernole36
        {
            get { return jobbernole36; }
        }

        public static SpriteFont Jobbernole48
        {
            get { return jobbernole48; }
        }

        /// <summary>
        /// Loads the fonts
        /// </summary>
        /// <param name="contentManager">The content manager used to load the fonts</param>
        public static void LoadContent(ContentManager contentManager)
        {
            if (contentManager == null)
            {
                throw new ArgumentNullException("contentManager");
            }

            highScoreFont = contentManager.Load<SpriteFont>("Fonts/HighScoreFont");
            jobbernole18 = contentManager.Load<SpriteFont>("Fonts/Jobbernole18");
            jobbernole24 = contentManager.Load<SpriteFont>("Fonts/Jobbernole24");
            jobbernole32 = contentManager.Load<SpriteFont>("Fonts/Jobbernole32");
            jobbernole36 = contentManager.Load<SpriteFont>("Fonts/Jobbernole36");
            jobbernole48 = contentManager.Load<SpriteFont>("Fonts/Jobbernole48");
        }

        /// <summary>
        /// Unloads the fonts
        /// </summary>
        public static void UnloadContent()
        {
        }

        /// <summary>
        /// Replaces words in a given text with line breaks when words reach a specified length
        /// </summary>
        /// <param name="text">The text to be separated into lines</param>
        /// <param name="maximumCharactersPerLine">The maximum width in pixels of the line</param>
        /// <param name="maximumLines">The maximum number of lines to replace with line breaks</param>
        /// <returns>A new string with replaced characters</returns>
        public static string BreakTextIntoLines(string text, int maximumCharactersPerLine, int maximumLines)
        {
            if (maximumLines <= 0)
            {
                throw new ArgumentOutOfRangeException("maximumLines");
            }
            if (maximumCharactersPerLine <= 0)
            {
                throw new ArgumentOutOfRangeException("maximumCharactersPerLine");
            }

            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Text shorter than the limit comes back unchanged. At exactly the limit the loop
            // condition is false, so it also comes back unchanged.
            if (text.Length < maximumCharactersPerLine)
            {
                return text;
            }

            StringBuilder builder = new StringBuilder(text);

            int nLinesReplaced = 0;
            int idLastBreak = 0;

            // Each pass replaces at most one space with a newline. It stops once maximumLines
            // passes have run or the remainder fits.
            while ((text.Length - idLastBreak) > maximumCharactersPerLine && nLinesReplaced < maximumLines)
            {
                // Walks from space to space while the index stays below the limit past the line's
                // start. Example: "aaa bbb ccc" with limit 6 breaks first at index 3, giving
                // "aaa\nbbb ccc".
                int i = idLastBreak;
                int idLineStart = idLastBreak;
                // Iterate through the text until we reach the last space character within the rowWidth boundary
                while (i >= 0 && (i - idLineStart < maximumCharactersPerLine || idLastBreak == idLineStart))
                {
                    idLastBreak = i;
                    i = text.IndexOf(' ', idLastBreak + 1);
                }
                // Replace the space character with a newline character
                builder.Replace(' ', '\n', idLastBreak, 1);
                // Indicate a line is replaced
                nLinesReplaced += 1;

            }

            return builder.ToString();
        }

        /// <summary>
        /// Replaces words in a given text with line breaks when words reach a specified length
        /// </summary>
        /// <param name="text">The text to be separated into lines</param>
        /// <param name="maximumCharactersPerLine">The maximum width in pixels of the line</param>
        /// <returns>A new string with replaced characters</returns>
        public static string BreakTextIntoLines(string text, int maximumCharactersPerLine)
        {
            if (maximumCharactersPerLine <= 0)
            {
                throw new ArgumentOutOfRangeException("maximumCharactersPerLine");
            }

            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (text.Length < maximumCharactersPerLine)
            {
                return text;
            }

            StringBuilder builder = new StringBuilder(text);

            int idLastBreak = 0;

            while ((text.Length - idLastBreak) > maximumCharactersPerLine)
            {
                int i = idLastBreak;
                int idLineStart = idLastBreak;
                // Iterate through the text until we reach the last space character within the rowWidth boundary
                while (i >= 0 && (i - idLineStart < maximumCharactersPerLine || idLastBreak == idLineStart))
                {
                    idLastBreak = i;
                    i = text.IndexOf(' ', idLastBreak + 1);
                }
                // No space is left to break at
                if (idLastBreak == idLineStart)
                    break;
                // Replace the space character with a newline character
                builder.Replace(' ', '\n', idLastBreak, 1);

            }

            return builder.ToString();
        }


        /// <summary>
        /// Breaks a string into as many pieces as needed so that each piece fits into a given width
        /// </summary>
        /// <param name="text">The text to be separated into pieces</param>
        /// <param name="font">The font to use when measuring the text</param>
        /// <param name="rowWidth">The row width which each piece cannot exceed</param>
        /// <returns>A list of pieces of the string that do not exceed the row width</returns>
        public static List<string> BreakTextIntoList(string text, SpriteFont font, int rowWidth)
        {
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }
            if (rowWidth <= 0)
            {
                throw new ArgumentOutOfRangeException("rowWidth");
            }

            List<string> lines = new List<string>();
            // Null or empty text yields one blank line, never an empty list.
            if (string.IsNullOrEmpty(text))
            {
                // Treat empty strings as a single blank line
                lines.Add(string.Empty);
                return lines;
            }
            if (font.MeasureString(text).X <= rowWidth)
            {
                // Treat strings with width less than the row width as a single line
                lines.Add(text);
                return lines;
            }

            // Split the text into individual words
            string[] words = text.Split(' ');

            for (int i = 0; i < words.Length; )
            {
                int j = 0;
                string line = string.Empty;

                // Put words together until we reach the row width boundary
                while (i < words.Length)
                {
                    string testString = line;
                    if (testString.Length < 1)
                        testString += words[i];
                    else if ((testString[testString.Length - 1] == '.')
                        || (testString[testString.Length - 1] == '?')
                        || (testString[testString.Length - 1] == '!'))
                        testString = testString + "  " + words[i];
                    else
                        testString = testString + " " + words[i];
                    // The j > 0 guard makes every line take at least one word, so the outer loop
                    // always advances. A word wider than rowWidth gets a line of its own.
                    if ((j > 0) && (font.MeasureString(testString).X > rowWidth))
                        break;

                    line = testString;

                    j += 1;
                    i += 1;
                }

                lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// The measured size is truncated to int before halving, so the offset is whole pixels:
        /// width 101.6 gives 50. Layer depth is 1 - Y/720, so Y 0 gives 1, Y 360 gives 0.5 and Y
        /// 720 gives 0; Y outside 0-720 falls outside the 0-1 depth range.
        /// </summary>
        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color)
        {
            if (spriteBatch == null)
            {
                throw new ArgumentNullException("spriteBatch");
            }
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Vector2 dimensions = font.MeasureString(text);
            Vector2 drawPosition = new Vector2(position.X - (int)dimensions.X / 2, position.Y - (int)dimensions.Y / 2);
            spriteBatch.DrawString(font, text, drawPosition, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f - position.Y / 720f);
        }

        /// <summary>
        /// The centring offset uses the scaled size, and scale is applied about the drawn
        /// top-left corner with a zero origin.
        /// </summary>
        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, float scale)
        {
            if (spriteBatch == null)
            {
                throw new ArgumentNullException("spriteBatch");
            }
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Vector2 dimensions = font.MeasureString(text) * scale;
            Vector2 drawPosition = new Vector2(position.X - (int)dimensions.X / 2, position.Y - (int)dimensions.Y / 2);
            spriteBatch.DrawString(font, text, drawPosition, color, 0, Vector2.Zero, scale, SpriteEffects.None, 1f - position.Y / 720f);
        }
    }
}
