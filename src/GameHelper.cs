/*
 * Keeps shared game state in GameProperties current: it records the title-safe screen centre and
 * keeps the saved high-score list sorted best-first and capped at 45 entries, changing
 * GameProperties.SaveGameData.HighScores in place.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
   public static class GameHelper
    {
       public static void SetScreenCenterPoint(GraphicsDevice g)
       {
           GameProperties.ScreenCenterPoint = new Vector2(g.Viewport.TitleSafeArea.Center.X, g.Viewport.TitleSafeArea.Center.Y);
       }
        #region Highscore Methodes

       /// <summary>
       /// Needs at least 45 entries, since slot 44 is read directly; after the descending sort that
       /// slot holds the lowest score, which only a strictly higher new score replaces.
       /// </summary>
       public static void checkAndUpdateHighScore(HighScoreEntry scoreEntry)
       {
           GameProperties.SaveGameData.HighScores.Sort((s1, s2) => s2.score.CompareTo(s1.score));
           if (GameProperties.SaveGameData.HighScores[44].score < scoreEntry.score)
           {
               GameProperties.SaveGameData.HighScores[44] = scoreEntry;
           }
           // The new entry sits in the last slot, so sorting again moves it up to its rank.
           GameProperties.SaveGameData.HighScores.Sort((s1, s2) => s2.score.CompareTo(s1.score)); //again !!!
       }
       /// <summary>
       /// Highscores werden auf 45 gesetzt
       /// </summary>
       public static void NormalizeHighScores()
       {
           // Only lists longer than 45 are trimmed; with 50 entries, indices 45 to 49 are gathered
           // and then removed, leaving 45.
           if (GameProperties.SaveGameData.HighScores.Count > 44)
           {
               List<HighScoreEntry> list = new List<HighScoreEntry>();
               for (int x = 45; x < GameProperties.SaveGameData.HighScores.Count; x++)
                   list.Add(GameProperties.SaveGameData.HighScores[x]);
               for (int x = 0; x < list.Count; x++)
                   GameProperties.SaveGameData.HighScores.Remove(list[x]);
           }
       }
        #endregion

        #region OthreMethodes
       public static string getOnOffStringForBool(bool b)
       {
           if (b)
               return "On";
           else
               return "Off";
       }
        #endregion
    }
}
