/*
 * Drives the real game through its menu screens using scripts played by GameRun.Play. In a script,
 * each yielded Keys value is one press and a yielded null is one update. Asserts between the steps
 * check the static menu state on FirstLoadMenuScreen, or fields read by name through
 * GameRun.Field. The scripts cover the save game made when a pad is claimed, the main menu ring,
 * the Options toggles and their LIVE checks, the how-to-play, credits and high score views, the
 * marketplace button and a message box that holds the input. Signed-in profiles, trial mode and
 * the network score flag are shared statics, so each script sets the ones it needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using XNAHighscoreComponents;
using Xunit;

namespace firefly.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Brings the game from start to the Options menu. From the first main entry, three Up
        /// presses wrap backwards round the ring to Options.
        /// </summary>
        static IEnumerable<object> ToOptions()
        {
            foreach (object step in GameRun.ToMainMenu())
                yield return step;
            yield return Keys.Up;
            yield return Keys.Up;
            yield return Keys.Up;
            yield return Keys.Enter;
            Assert.Equal(MainMenuState.Options, FirstLoadMenuScreen.mainMenuState);
        }

        /// <summary>
        /// The as cast gives null whenever the top screen is not a message box, which lets tests
        /// assert that a box has closed.
        /// </summary>
        static MessageBoxScreen TopMessageBox()
        {
            return GameRun.Screens[GameRun.Screens.Count - 1] as MessageBoxScreen;
        }

        [Fact]
        public void ClaimingAPadSignsInAndCreatesTheSaveGameThatTheNextStartLoads()
        {
            Assert.True(GameRun.Play(GameRun.ToMainMenu()));
            Assert.True(PlayerIndex.One.CanSaveOrLoadGame());
            // The save file sits in the game's folder under the storage root.
            string file = Path.Combine(StorageDevice.RootPath, "Ava the Firefly", "all_user_scores_local.dat");
            List<HighScoreEntry> scores = GameProperties.SaveGameData.HighScores;
            Assert.True(File.Exists(file));
            Assert.Equal(45, scores.Count);
            // The default table runs from 12500 down by 237 per rank, so index 44 is 12500 - 44 *
            // 237 = 2072.
            Assert.Equal(12500, scores[0].score);
            Assert.Equal(12500 - 237, scores[1].score);
            Assert.Equal(2072, scores[44].score);

            // Edits the stored XML, then starts again with newStorage false on the same storage.
            // This shows the next start loads the file rather than rebuilding the defaults.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<score>12500</score>", "<score>13000</score>"));
            Assert.True(GameRun.Play(GameRun.ToMainMenu(), newStorage: false));
            Assert.Equal(13000, GameProperties.SaveGameData.HighScores[0].score);
        }

        [Fact]
        public void MainMenuWrapsAndSelectsEachEntryAndExitEndsTheGame()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                // Two Up presses from the first entry wrap round to the second-last entry, High
                // Scores.
                yield return Keys.Up;
                yield return Keys.Up;
                yield return Keys.Enter;
                Assert.Equal(GameState.HighScore, FirstLoadMenuScreen.state);
                yield return Keys.Escape;
                // Escape leaves the selection on High Scores, so two Down presses wrap past the
                // end back to the first entry, scene select.
                yield return Keys.Down;
                yield return Keys.Down;
                yield return Keys.Enter;
                Assert.Equal(GameState.SelectScene, FirstLoadMenuScreen.state);
                yield return Keys.Escape;
                // One Up press from the first entry wraps to the last entry, Exit. The idle
                // updates give the game time to close, so Play is expected to report false.
                yield return Keys.Up;
                yield return Keys.Enter;
                for (int i = 0; i < 30; i++)
                    yield return null;
            }
            Assert.False(GameRun.Play(Script()));
        }

        [Fact]
        public void OptionsToggleAndRelabelAndLiveScoresNeedTheFullGameAndGold()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in ToOptions())
                    yield return step;
                FirstLoadMenuScreen menu = GameRun.Menu;
                // Up from the first options entry wraps to the last entry, the style toggle. A
                // following Down wraps back to index 0.
                yield return Keys.Up;
                yield return Keys.Enter;
                Assert.Equal(FireflyStyle.Firefly, GameProperties.FireflyStyle);
                Assert.Equal("Firefly Style - Firefly", GameRun.Field<MenuEntry>(menu, "styleEntry").Text);
                yield return Keys.Down;
                Assert.Equal(0, GameRun.Field<int>(menu, "optionsSelectedEntry"));
                // Each toggle flips its GameProperties flag and relabels its entry at once.
                yield return Keys.Enter;
                Assert.False(GameProperties.AvaCommentary);
                Assert.Equal("Ava Comments - Off", GameRun.Field<MenuEntry>(menu, "avaCommentaryEntry").Text);
                yield return Keys.Down;
                yield return Keys.Enter;
                Assert.False(GameProperties.SoundEffects);
                Assert.Equal("Sound Effects - Off", GameRun.Field<MenuEntry>(menu, "soundEffectsEntry").Text);

                // The LIVE scores entry is checked in order. In the trial it shows the
                // full-version box. In the full game without gold it shows the login box. Only a
                // LIVE profile with online sessions turns it on. Enter closes each box before the
                // next try.
                yield return Keys.Down;
                yield return Keys.Enter;
                Assert.StartsWith("Get the full version", GameRun.Field<string>(TopMessageBox(), "message"));
                yield return Keys.Enter;
                Guide.IsTrialMode = false;
                yield return Keys.Enter;
                Assert.StartsWith("Please login with a LIVE Gold account", GameRun.Field<string>(TopMessageBox(), "message"));
                yield return Keys.Enter;
                Assert.False(FirstLoadMenuScreen.AllowNetworkScores);
                Gamer.SignedInGamers[PlayerIndex.One].IsSignedInToLive = true;
                Gamer.SignedInGamers[PlayerIndex.One].Privileges.AllowOnlineSessions = true;
                yield return Keys.Enter;
                Assert.True(FirstLoadMenuScreen.AllowNetworkScores);
                Assert.Equal("LIVE Highscores - On", GameRun.Field<MenuEntry>(menu, "allowNetworkScoreEntry").Text);
                yield return Keys.Escape;
                Assert.Equal(MainMenuState.Main, FirstLoadMenuScreen.mainMenuState);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void HowToPlayAndCreditsShowAndBGoesBack()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                yield return Keys.Down;
                yield return Keys.Enter;
                Assert.Equal(GameState.HowToPlay, FirstLoadMenuScreen.state);
                yield return Keys.Escape;
                yield return Keys.Down;
                yield return Keys.Enter;
                Assert.Equal(GameState.Credits, FirstLoadMenuScreen.state);
                yield return Keys.Escape;
                Assert.Equal(GameState.MainMenu, FirstLoadMenuScreen.state);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void HighScoresSwitchBetweenLocalAndTheLiveList()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                // The scores are set after the menu is up, so the high score view picks them up
                // when it opens.
                FirstLoadMenuScreen.AllowNetworkScores = true;
                Gamer.SignedInGamers[PlayerIndex.One].IsSignedInToLive = true;
                Gamer.SignedInGamers[PlayerIndex.One].Privileges.AllowOnlineSessions = true;
                HighscoreComponent.Global.SetNewScore(PlayerIndex.One, 4000, "key");
                HighscoreComponent.Global.SetNewScore(PlayerIndex.One, 5000, "key");
                yield return Keys.Up;
                yield return Keys.Up;
                yield return Keys.Enter;
                Assert.Equal(HighScoreType.Local, FirstLoadMenuScreen.scoreType);
                // The view opens on the local table, while the LIVE list it holds is sorted best
                // first.
                Assert.Equal(2, FirstLoadMenuScreen.numberScores);
                Assert.Equal(5000, FirstLoadMenuScreen.networkScores[0].Score);
                Assert.Equal("Player1", FirstLoadMenuScreen.networkScores[1].Gamer);
                // Each X press switches between the local list and the LIVE list.
                yield return Keys.X;
                Assert.Equal(HighScoreType.Network, FirstLoadMenuScreen.scoreType);
                yield return Keys.X;
                Assert.Equal(HighScoreType.Local, FirstLoadMenuScreen.scoreType);
                yield return Keys.Escape;
                Assert.Equal(GameState.MainMenu, FirstLoadMenuScreen.state);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void YOpensTheMarketplaceOnlyForAProfileThatCanBuyAndTheGameStaysInTrial()
        {
            // Opening the marketplace writes to the console, so the console is captured to see
            // whether Y opened it.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                yield return Keys.Y;
                // Without a LIVE profile that may buy, Y does nothing.
                Assert.DoesNotContain("Marketplace", output.ToString());
                Gamer.SignedInGamers[PlayerIndex.One].IsSignedInToLive = true;
                Gamer.SignedInGamers[PlayerIndex.One].Privileges.AllowPurchaseContent = true;
                yield return Keys.Y;
                Assert.Contains("Marketplace", output.ToString());
                // Opening the marketplace does not by itself leave trial mode.
                Assert.True(Guide.IsTrialMode);
            }
            // The script body runs only when Play enumerates it, so redirecting the console here
            // is early enough. The finally block restores the console even when an assertion
            // fails, since SetOut affects the whole process.
            Console.SetOut(output);
            try
            {
                Assert.True(GameRun.Play(Script()));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void MessageBoxTakesTheInputUntilItsButtonClosesIt()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in ToOptions())
                    yield return step;
                // Two Up presses from index 0 reach index 2, the LIVE scores entry, and Enter
                // there in the trial opens a box.
                yield return Keys.Up;
                yield return Keys.Up;
                yield return Keys.Enter;
                Assert.NotNull(TopMessageBox());
                // While the box is on top, Down leaves the options selection at 2.
                yield return Keys.Down;
                Assert.Equal(2, GameRun.Field<int>(GameRun.Menu, "optionsSelectedEntry"));
                // Enter closes the box and hands the input back, so the next Down moves the
                // selection to 3.
                yield return Keys.Enter;
                Assert.Null(TopMessageBox());
                yield return Keys.Down;
                Assert.Equal(3, GameRun.Field<int>(GameRun.Menu, "optionsSelectedEntry"));
            }
            Assert.True(GameRun.Play(Script()));
        }
    }
}
