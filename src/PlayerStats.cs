/*
 * Holds one player's score and towed-drone counts in seven InTow slots indexed by drone colour,
 * and zeroes them all on reset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace firefly
{
    public class PlayerStats
    {
        public int Score = 0;
        public int[] InTow = new int[7];
        public int TotalInTow = 0;

        public void ResetStats()
        {
            for (int i = 0; i < 7; i++)
                InTow[i] = 0;
            Score = 0;
            TotalInTow = 0;
        }
    }
}
