// Stand-in for the LIVE high score component, which shares scores between consoles over LIVE
// and cannot be had here. It keeps the scores set during this run and hands them back, highest
// first.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace XNAHighscoreComponents
{
    public class Highscore
    {
        public string Gamer;
        public int Score;
    }

    public class HighscoreComponent : GameComponent
    {
        public static HighscoreComponent Global;

        readonly List<Highscore> scores = new List<Highscore>();

        public HighscoreComponent(Game game, NetworkSessionProperties properties, string gameName)
            : base(game)
        {
            Global = this;
        }

        /// <summary>
        /// Fills the array from the start with the best scores and returns how many it filled.
        /// </summary>
        public int GetHighscores(Highscore[] highscores)
        {
            int count = System.Math.Min(highscores.Length, scores.Count);
            for (int i = 0; i < count; i++)
                highscores[i] = scores[i];
            return count;
        }

        public void SetNewScore(PlayerIndex player, int score, string highscoreKey)
        {
            Highscore entry = new Highscore();
            entry.Gamer = Gamer.SignedInGamers[player].Gamertag;
            entry.Score = score;
            int rank = scores.FindIndex(s => s.Score < score);
            scores.Insert(rank < 0 ? scores.Count : rank, entry);
        }
    }
}
