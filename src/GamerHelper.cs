using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace firefly
{
    /// <summary>
    /// What the profile signed in on a pad may do.
    /// </summary>
    public static class GamerHelper
    {
        public static bool IsConnectedGoldToLIVE(this PlayerIndex playerIndex)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            return gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowOnlineSessions;
        }

        public static bool CanBuyGame(this PlayerIndex playerIndex)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            return gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// Saving needs a signed-in profile, local or LIVE.
        /// </summary>
        public static bool CanSaveOrLoadGame(this PlayerIndex playerIndex)
        {
            return Gamer.SignedInGamers[playerIndex] != null;
        }

        /// <summary>
        /// The profile's gamertag, or "Guest" for a pad with no profile.
        /// </summary>
        public static string ValidGamerTag(this PlayerIndex playerIndex)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            return gamer != null ? gamer.Gamertag : "Guest";
        }
    }
}
