// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the Guide and LIVE sign-in), which
// cannot be had here. The game is in trial mode and the marketplace sells nothing. Sign-in signs
// in local, offline profiles: never on LIVE, never Gold, no right to buy. Only a test's own call
// may change IsTrialMode or a profile's LIVE state and privileges.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsTrialMode = true;

        /// <summary>
        /// The stand-in's guide panes finish at once, so no pane is ever left showing.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The stand-in's marketplace has nothing for sale: it says so and the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace for " + Gamer.SignedInGamers[player].Gamertag + ": nothing is for sale here; the game stays in trial mode.");
        }

        /// <summary>
        /// Signs a local profile in for each of the first paneCount players that have none.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (onlineOnly)
                return;
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four && paneCount > 0; player++)
            {
                if (Gamer.SignedInGamers[player] == null)
                {
                    Gamer.SignedInGamers.SignIn(player, new SignedInGamer("Player" + ((int)player + 1)));
                    paneCount--;
                }
            }
        }

        /// <summary>
        /// The selector picks the one device there is: the storage folder of this machine.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> result = Task.FromResult(new StorageDevice(StorageDevice.RootPath));
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex player]
        {
            get { return gamers[(int)player]; }
        }

        internal void SignIn(PlayerIndex player, SignedInGamer gamer)
        {
            gamers[(int)player] = gamer;
        }
    }

    public class SignedInGamer
    {
        public SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
            Privileges = new GamerPrivileges();
        }

        public string Gamertag { get; private set; }
        public bool IsSignedInToLive { get; set; }
        public GamerPrivileges Privileges { get; private set; }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get; set; }
        public bool AllowPurchaseContent { get; set; }
    }
}
