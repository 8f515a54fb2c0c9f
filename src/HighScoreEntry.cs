/*
 * Holds one high-score row as a name and a score. The parameterless constructor gives an empty
 * name and zero; the other takes the name first, then the score.
 */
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
    public class HighScoreEntry
    {
        public int score = 0;
        public String name = "";
        public HighScoreEntry(String n, int s)
        {
            score = s;
            name = n;
        }
        public HighScoreEntry()
        {
            score = 0;
            name = "";
        }
    }
}
