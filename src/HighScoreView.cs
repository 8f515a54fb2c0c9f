/*
 * Lays out and draws the high-score table in three columns of fifteen rows. The constructor
 * precomputes a screen position for each slot from a starting point. DrawScores then writes either
 * the locally saved scores or the network scores into those slots, or shows a notice when network
 * scores are off. Which list is drawn comes from FirstLoadMenuScreen's static state.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace firefly
{
    /// <summary>
    /// Class to visualize highscore
    /// </summary>
    public class HighScoreView
    {
        Vector2 StartingPosition = new Vector2(); // starting position of leftmost colomn of gamer tag 
        /// <summary>
        /// Fifty slots, of which the constructor fills only 0 to 44; slots 45 to 49 stay at (0, 0).
        /// </summary>
        Vector2[] GamerTagPositions = new Vector2[50];
        Vector2[] DashPositions = new Vector2[50];
        Vector2[] ScorePositions = new Vector2[50];

        /// <summary>
        /// esatblishes column positions
        /// </summary>
        /// <param name="startPos">starting position with offset from edge</param>
        public HighScoreView(Vector2 startPos)
        {
            StartingPosition = startPos;
            // Slot i sits in column i / 15 and row i % 15, with columns 350 pixels apart and rows
            // 25 apart; slot 17 lands at (X + 350, Y + 50).
            for (int i = 0; i < 15; i++)
            {
                GamerTagPositions[i] = new Vector2(StartingPosition.X, StartingPosition.Y + 25 * i);
                GamerTagPositions[i + 15] = new Vector2(StartingPosition.X + 350, StartingPosition.Y + 25 * i);
                GamerTagPositions[i + 30] = new Vector2(StartingPosition.X + 700, StartingPosition.Y + 25 * i);

                DashPositions[i] = new Vector2(StartingPosition.X + 240, StartingPosition.Y + 25 * i);
                DashPositions[i + 15] = new Vector2(StartingPosition.X + 590, StartingPosition.Y + 25 * i);
                DashPositions[i + 30] = new Vector2(StartingPosition.X + 940, StartingPosition.Y + 25 * i);

                // Scores share the 240-pixel column offset used for the dash positions.
                ScorePositions[i] = new Vector2(StartingPosition.X + 240, StartingPosition.Y + 25 * i);
                ScorePositions[i + 15] = new Vector2(StartingPosition.X + 240 + 350, StartingPosition.Y + 25 * i);
                ScorePositions[i + 30] = new Vector2(StartingPosition.X + 240 + 700, StartingPosition.Y + 25 * i);
            }
        }

        /// <summary>
        /// Draws highscore list
        /// </summary>
        /// <param name="spriteBatch">sprite batch</param>
        public void DrawScores(SpriteBatch spriteBatch)
        {
            if (FirstLoadMenuScreen.scoreType == HighScoreType.Local)
            {
                // Each score's slot is its index in the saved list, so entries are drawn in their
                // stored order.
                for (int i = 0; i < GameProperties.SaveGameData.HighScores.Count; i++)
                {
                    spriteBatch.DrawString(Fonts.HighScoreFont, GameProperties.SaveGameData.HighScores[i].name, GamerTagPositions[i], Color.White);
                    spriteBatch.DrawString(Fonts.HighScoreFont, GameProperties.SaveGameData.HighScores[i].score + "", ScorePositions[i], Color.White);
                }
            }
            else
            {
                if (!FirstLoadMenuScreen.AllowNetworkScores)
                {
                    // The notice is centred on the screen, and the method returns without drawing
                    // any scores.
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "LIVE highscore sharing is currently disabled. \nGo to options menu to enable score sharing over LIVE", GameProperties.ScreenCenterPoint, Color.White);
                    return;
                }

                else
                {
                    for (int i = 0; i < FirstLoadMenuScreen.networkScores.Length; i++)
                    {
                        // Empty network entries are skipped but keep their slot, which leaves a
                        // gap in the table.
                        if (FirstLoadMenuScreen.networkScores[i] != null)
                        {
                            spriteBatch.DrawString(Fonts.HighScoreFont, FirstLoadMenuScreen.networkScores[i].Gamer, GamerTagPositions[i], Color.White);
                            spriteBatch.DrawString(Fonts.HighScoreFont, FirstLoadMenuScreen.networkScores[i].Score + "", ScorePositions[i], Color.White);
                        }
                    }
                }
            }
        }
    }
}
