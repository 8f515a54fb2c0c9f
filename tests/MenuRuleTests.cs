/*
 * Checks the rules under the menus by calling the game code directly, with one case that drives
 * the menu through GameRun: the high score table in GameProperties.SaveGameData, the storage error
 * path of SaveGameManager, press edges in InputManager, the profile checks on PlayerIndex and line
 * breaking in Fonts. Most of this state is static and shared, so each test first sets up the table
 * or profile it relies on.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace firefly.Tests
{
    /// <summary>
    /// The rules the menu jobs rest on: the high score table, saving, the pad's press edges and
    /// what a profile may do.
    /// </summary>
    public class MenuRuleTests
    {
        [Fact]
        public void HigherScoreEntersAtItsRankATieDoesNotAndTheTableStaysAt45()
        {
            // A fresh SaveGameData filled by InitializeSaveData holds the default 45 scores, from
            // 12500 down in steps of 237 to 2072.
            GameProperties.SaveGameData = new SaveGameData();
            SaveGameManager.InitializeSaveData(GameProperties.SaveGameData);
            List<HighScoreEntry> scores = GameProperties.SaveGameData.HighScores;

            // 2072 equals the last score in the table, so a tie does not displace it.
            GameHelper.checkAndUpdateHighScore(new HighScoreEntry("Tie", 2072));
            Assert.DoesNotContain(scores, entry => entry.name == "Tie");

            // 12000 is below 12026 at index 2 and above 11789, so it takes index 3. The old last
            // entry, 2072, drops off, and the old index 43 ends the table: 12500 - 43 * 237 =
            // 2309.
            GameHelper.checkAndUpdateHighScore(new HighScoreEntry("New", 12000));
            Assert.Equal(45, scores.Count);
            Assert.Equal("New", scores[3].name);
            Assert.Equal(12500 - 43 * 237, scores[44].score);
        }

        [Fact]
        public void NormalizeKeepsTheFirst45InTheirOrder()
        {
            GameProperties.SaveGameData = new SaveGameData();
            List<HighScoreEntry> scores = GameProperties.SaveGameData.HighScores;
            for (int i = 0; i < 50; i++)
                scores.Add(new HighScoreEntry("n" + i, (i * 7) % 50));
            List<HighScoreEntry> first45 = scores.GetRange(0, 45);

            GameHelper.NormalizeHighScores();
            Assert.Equal(first45, scores);
        }

        [Fact]
        public void SavingToALostDeviceShowsTheMessageAndWritesNothing()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                // Removing the storage root once the menu is up makes the next save meet a missing
                // device.
                Directory.Delete(StorageDevice.RootPath, true);
                SaveGameManager.SaveGame(GameProperties.SaveGameData, GameRun.Field<ScreenManager>(GameRun.Game, "screenManager"));
                MessageBoxScreen box = GameRun.Screens[GameRun.Screens.Count - 1] as MessageBoxScreen;
                Assert.StartsWith("Lost connection to storage device!", GameRun.Field<string>(box, "message"));
                // The root is still absent afterwards, so the save wrote nothing after showing the
                // box.
                Assert.False(Directory.Exists(StorageDevice.RootPath));
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void AHeldButtonOrStickCountsAsPressedInOneUpdateOnly()
        {
            int a = 0, left = 0;
            IEnumerable<object> Script()
            {
                // One idle update comes first, so the keys are seen going down rather than already
                // held.
                yield return null;
                // Here Enter stands for the pad's A button and Left for the left stick. Held
                // through ten updates, each must register as pressed only once.
                GameRun.Key(Keys.Enter, true);
                GameRun.Key(Keys.Left, true);
                for (int i = 0; i < 10; i++)
                {
                    yield return null;
                    if (InputManager.IsGamePadATriggered()) a++;
                    if (InputManager.IsGamePadLeftStickLeftTriggered()) left++;
                }
                GameRun.Key(Keys.Enter, false);
                GameRun.Key(Keys.Left, false);
            }
            Assert.True(GameRun.Play(Script()));
            Assert.Equal(1, a);
            Assert.Equal(1, left);
        }

        [Fact]
        public void OnlyAProfileOnLiveHasGoldOrMayBuyAndAnyProfileMaySave()
        {
            // Signs in a profile for player one if none is there yet.
            if (Gamer.SignedInGamers[PlayerIndex.One] == null)
                Guide.ShowSignIn(1, false);
            SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
            // PlayerIndex.Four has no profile, so it may not save and is named Guest.
            Assert.False(PlayerIndex.Four.CanSaveOrLoadGame());
            Assert.Equal("Guest", PlayerIndex.Four.ValidGamerTag());
            Assert.True(PlayerIndex.One.CanSaveOrLoadGame());
            Assert.Equal(gamer.Gamertag, PlayerIndex.One.ValidGamerTag());

            // Setting the privileges alone is not enough: the gold and buy checks pass only once
            // IsSignedInToLive is also set.
            gamer.Privileges.AllowOnlineSessions = true;
            gamer.Privileges.AllowPurchaseContent = true;
            Assert.False(PlayerIndex.One.IsConnectedGoldToLIVE());
            Assert.False(PlayerIndex.One.CanBuyGame());
            gamer.IsSignedInToLive = true;
            Assert.True(PlayerIndex.One.IsConnectedGoldToLIVE());
            Assert.True(PlayerIndex.One.CanBuyGame());
            // Turns LIVE off again, because the signed-in profile is shared by later tests.
            gamer.IsSignedInToLive = false;
        }

        [Fact]
        public void LongTextBreaksAtTheLastSpaceOfEachLineAndAnOverlongWordGetsItsOwnLine()
        {
            // With a width of 6, each line breaks at its last space. The third argument of 2 stops
            // after two breaks, so "ccc ddd" stays whole even though it is longer than 6.
            Assert.Equal("aaa\nbbb\nccc ddd", Fonts.BreakTextIntoLines("aaa bbb ccc ddd", 6, 2));
            // Runs in a task that is waited on for five seconds, so a break loop that never
            // finished would fail here instead of stalling the run.
            Task<string[]> broken = Task.Run(() => new[] {
                Fonts.BreakTextIntoLines("aaa bbb ccc", 6),
                Fonts.BreakTextIntoLines("abcdefgh ij", 4),
                Fonts.BreakTextIntoLines("abcdefgh", 4) });
            Assert.True(broken.Wait(5000));
            // An overlong word keeps a line of its own, and a text with no space comes back
            // unchanged.
            Assert.Equal(new[] { "aaa\nbbb\nccc", "abcdefgh\nij", "abcdefgh" }, broken.Result);
        }
    }
}
