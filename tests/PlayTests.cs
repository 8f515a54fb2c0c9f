/*
 * Plays whole scenes through GameRun.Play to check the game as a player meets it. This covers
 * scene selection and unlocking, map and music loading, flying and scrolling, the action buttons,
 * fireflies in tow and scoring, bats, level-ups, pausing, game over with its saving and LIVE
 * upload, and the sprite tester. Scripts reach a scene through InScene, then alternate steps with
 * asserts on the Player, the Level and the managers, reading fields through GameRun.Field. Besides
 * keys and null updates, scripts yield GameRun.Until conditions to wait on the game. GameRun.Key
 * holds a key down across updates until it is released.
 */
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
    public class PlayTests
    {
        /// <summary>
        /// Yields count nulls, each one a plain update of the game.
        /// </summary>
        static IEnumerable<object> Updates(int count)
        {
            for (int i = 0; i < count; i++)
                yield return null;
        }

        /// <summary>
        /// Goes to the main menu first, then to the scene reached by rightSteps Right presses in
        /// scene select.
        /// </summary>
        static IEnumerable<object> InScene(int rightSteps)
        {
            foreach (object step in GameRun.ToMainMenu())
                yield return step;
            foreach (object step in GameRun.ToScene(rightSteps))
                yield return step;
        }

        [Fact]
        public void SceneSelectWalksTheRingAndOnlyUnlockedScenesStart()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                // Enter on the first main entry opens scene select, and Left from the first scene
                // wraps to the last one, Something3.
                yield return Keys.Enter;
                yield return Keys.Left;
                Assert.Equal(FireflyScenes.Something3, GameRun.Field<FireflyScenes>(GameRun.Menu, "selectedScene"));
                // Over 30 updates the selected scene grows past 1.45 while the scene it left
                // shrinks below 1.05.
                foreach (object step in Updates(30))
                    yield return step;
                float[] scales = GameRun.Field<float[]>(GameRun.Menu, "levelScale");
                Assert.True(scales[3] > 1.45f && scales[0] < 1.05f);
                // In the trial the last scene is locked, so Enter stays in scene select.
                yield return Keys.Enter;
                Assert.Equal(GameState.SelectScene, FirstLoadMenuScreen.state);
                // Right wraps from the last scene to the first and then on to the second, which is
                // open in the trial and starts Level_2.
                yield return Keys.Right;
                yield return Keys.Right;
                yield return Keys.Enter;
                Assert.IsType<Level_2>(GameRun.Level);
                // Space pauses the scene and X leaves to the main menu.
                yield return Keys.Space;
                yield return Keys.X;

                // The full game unlocks the fourth scene. Scene select still has the second scene
                // chosen, so two Left presses wrap round to the fourth, Level_4.
                Guide.IsTrialMode = false;
                yield return Keys.Enter;
                yield return Keys.Left;
                yield return Keys.Left;
                yield return Keys.Enter;
                Assert.Equal(GameState.Playing, FirstLoadMenuScreen.state);
                Assert.IsType<Level_4>(GameRun.Level);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void EachSceneLoadsItsMapAndMusicAndStartsAvaAtItsStart()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in GameRun.ToMainMenu())
                    yield return step;
                Guide.IsTrialMode = false;
                // Scene select stays on the scene last played, so a single Right press reaches
                // each following scene.
                for (int scene = 0; scene < 4; scene++)
                {
                    foreach (object step in GameRun.ToScene(scene == 0 ? 0 : 1))
                        yield return step;
                    Level level = GameRun.Level;
                    // Each map has a wall in its last column, 159 of 160, and an open cell in the
                    // middle.
                    Assert.Equal(1, level.CollisionData[159, 60]);
                    Assert.Equal(0, level.CollisionData[80, 60]);
                    Assert.Equal("Levels\\" + (scene + 1) + "\\Background", level.MapData.BackgroundTexturePath);
                    // Each map is 3200 pixels wide, which the view limit in the next test relies
                    // on.
                    Assert.Equal(3200, level.MapTexture[0].Width);
                    Assert.Equal(level.AvaStartPosition, GameRun.Ava.PlayerPosition);
                    Assert.Equal("Level_" + (scene + 1), GameRun.Music.Name);
                    yield return Keys.Space;
                    yield return Keys.X;
                }
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void AvaFliesWallsStopHerAndTheViewFollowsToTheLevelEdge()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                Player ava = GameRun.Ava;
                Level level = GameRun.Level;
                float startX = ava.PlayerPosition.X;
                // Holding Right for 150 frames carries Ava more than 400 pixels, scrolls the view
                // and turns her a quarter turn to face right.
                GameRun.Key(Keys.Right, true);
                foreach (object step in GameRun.Frames(150))
                    yield return step;
                Assert.True(ava.PlayerPosition.X > startX + 400);
                Assert.True(level.offset.X < 0);
                Assert.Equal(MathHelper.PiOver2, ava.Rotation, 3);
                float x = ava.PlayerPosition.X;
                // With Right still held, one update moves her by exactly FlySpeed.
                yield return null;
                Assert.Equal(x + ava.PlayerControl.FlySpeed, ava.PlayerPosition.X, 3);

                // Placed near the right edge, Ava waits until the view reaches its limit of -(3200
                // - 1280) = -1920.
                ava.playerPosition = new Vector2(3165, 1500);
                yield return GameRun.Until(() => level.offset.X == -(3200 - 1280));
                // Ten more held updates leave her at 3165: the wall column stops her and the view
                // stays at its limit.
                foreach (object step in Updates(10))
                    yield return step;
                GameRun.Key(Keys.Right, false);
                Assert.Equal(3165, ava.PlayerPosition.X);
                Assert.Equal(-(3200 - 1280), level.offset.X);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void DashGlowColourRallyAutoRallyAndTheStatsPanelFollowTheirButtons()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                Player ava = GameRun.Ava;
                // E, Q and X are held together for 30 frames. Afterwards the rally is on, the
                // speed equals the dash speed, Dash and Glow have drained, and the glow has
                // brightened.
                GameRun.Key(Keys.E, true);
                GameRun.Key(Keys.Q, true);
                GameRun.Key(Keys.X, true);
                foreach (object step in GameRun.Frames(30))
                    yield return step;
                Assert.True(ava.PlayerControl.GoToAva);
                Assert.Equal(ava.PlayerControl.fastFlySpeed, ava.PlayerControl.FlySpeed);
                GameRun.Key(Keys.E, false);
                GameRun.Key(Keys.Q, false);
                GameRun.Key(Keys.X, false);
                Assert.True(ava.Dash < ava.MaxDash - 20);
                Assert.True(ava.Glow < ava.MaxGlow - 40);
                Assert.True(ava.GlowIntensity > ava.MinGlowIntensity);
                // After release, R steps the colour to index 1 and the rally is off again.
                yield return Keys.R;
                Assert.Equal(1, ava.DrawColorIndex);
                Assert.False(ava.PlayerControl.GoToAva);
                // Enter turns auto-rally on, which also sets the rally.
                yield return Keys.Enter;
                Assert.True(ava.autoRally);
                Assert.True(ava.PlayerControl.GoToAva);
                // L moves the stats panel, and after 60 updates it sits more than 50 below its
                // open position.
                yield return Keys.L;
                foreach (object step in Updates(60))
                    yield return step;
                Assert.True(GameRun.Field<Vector2>(GameRun.Scene, "StatsPosition").Y > GameRun.Field<float>(GameRun.Scene, "yStatsOpen") + 50);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void TouchedFirefliesJoinTheTowAndScoreByColourInTheLight()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                Player ava = GameRun.Ava;
                Assert.Equal(LevelManager.CurrentFireflies, DroneManager.DroneList.Count);
                FireflyDrone fly = DroneManager.DroneList[0];
                // A firefly placed on Ava for three updates joins her tow and is counted under its
                // colour.
                fly.dronePosition = ava.playerPosition;
                foreach (object step in Updates(3))
                    yield return step;
                Assert.Contains(fly, ava.Drones);
                Assert.Equal(1, ava.Stats.InTow[fly.DrawColorIndex]);
                // Waits until the manager has spawned a replacement and no longer lists the towed
                // firefly, so the quota is full again.
                yield return GameRun.Until(() => DroneManager.DroneList.Count == LevelManager.CurrentFireflies && !DroneManager.DroneList.Contains(fly));

                Rectangle light = GameRun.Level.LightSourceRect;
                // A towed firefly brought to the centre of the light scores by its colour; for
                // example, index 2 would give 3 * scoreIncrement. It then leaves the tow, and the
                // light's ring animation starts.
                fly.dronePosition = new Vector2(light.Center.X, light.Center.Y);
                yield return null;
                Assert.Equal(GameProperties.scoreIncrement * (fly.DrawColorIndex + 1), ava.Stats.Score);
                Assert.Equal(0, ava.Stats.InTow[fly.DrawColorIndex]);
                Assert.DoesNotContain(fly, ava.Drones);
                Assert.True(GameRun.Level.LevelAnimation.LightSourceRingOut);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void BatsSpawnToTheQuotaBiteOncePerCooldownFleeTheGlowAndChaseFromLevelThree()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                Player ava = GameRun.Ava;
                // Waits until level 1's quota of bats is out, the first being a plain Bat.
                yield return GameRun.Until(() => BatManager.BatList.Count == LevelManager.CurrentBats);
                Bat bat = BatManager.BatList[0];
                Assert.IsType<Bat>(bat);
                // Kept on Ava for 10 updates, the bat bites only once, costing 100 Vita, because
                // of its cooldown.
                for (int i = 0; i < 10; i++)
                {
                    bat.batPosition = ava.playerPosition;
                    yield return null;
                }
                Assert.Equal(ava.MaxVita - 100, ava.Vita);
                Assert.True(ava.wasHit);

                // At full glow, a bat below and to the right of Ava turns to flee, so its
                // direction points further away on both axes.
                ava.GlowIntensity = 1f;
                bat.batPosition = ava.playerPosition + new Vector2(100, 100);
                bat.glowAway = false;
                yield return null;
                Assert.True(bat.glowAway);
                Assert.True(bat.Direction.X > 0 && bat.Direction.Y > 0);

                foreach (object step in Updates(15))
                    yield return step;
                // Clearing the list at level 3 makes the next spawn a NeonBat, which chases. From
                // up-left of Ava, its direction is (5, 5), straight toward her.
                LevelManager.CurrentLevel = 3;
                BatManager.BatList.Clear();
                yield return GameRun.Until(() => BatManager.BatList.Count > 0);
                Bat neon = BatManager.BatList[0];
                Assert.IsType<NeonBat>(neon);
                neon.batPosition = ava.playerPosition - new Vector2(100, 100);
                yield return null;
                Assert.Equal(new Vector2(5, 5), neon.Direction);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void PassingTheLevelScoreLevelsUpRefillsAndShowsTheLevelBurst()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                Player ava = GameRun.Ava;
                // Sets low Vita and Glow, then a score just past ScorePerLevelChange. One update
                // then levels up to 2, refills both and starts a burst of 30 lights.
                ava.Vita = 100;
                ava.Glow = 10;
                ava.Stats.Score = LevelManager.ScorePerLevelChange + 1;
                yield return null;
                Assert.Equal(2, LevelManager.CurrentLevel);
                Assert.Equal(ava.MaxVita, ava.Vita);
                Assert.Equal(ava.MaxGlow, ava.Glow);
                Assert.Equal(30, GameRun.Level.LevelAnimation.LightList.Count);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void StartPausesAndResumesBResumesAndXLeavesForTheMenu()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                // Space toggles pause. From pause, Escape resumes play, while X ends the scene and
                // returns to the main menu.
                yield return Keys.Space;
                Assert.Equal(GameState.Paused, FirstLoadMenuScreen.state);
                yield return Keys.Space;
                Assert.Equal(GameState.Playing, FirstLoadMenuScreen.state);
                yield return Keys.Space;
                yield return Keys.Escape;
                Assert.Equal(GameState.Playing, FirstLoadMenuScreen.state);
                yield return Keys.Space;
                yield return Keys.X;
                Assert.Equal(GameState.MainMenu, FirstLoadMenuScreen.state);
                Assert.False(GameRun.Scene.Enabled);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void GameOverSavesTheScoreSendsItToLiveOnlyWithGoldAndRestartsClean()
        {
            IEnumerable<object> Script()
            {
                foreach (object step in InScene(0))
                    yield return step;
                FirstLoadMenuScreen.AllowNetworkScores = true;
                // Without a gold LIVE profile, game over also switches the LIVE scores option off.
                GameRun.Ava.Vita = 0;
                yield return null;
                Assert.Equal(GameState.GameOver, FirstLoadMenuScreen.state);
                Assert.False(FirstLoadMenuScreen.AllowNetworkScores);
                // Enter restarts from level 1 with full Vita and a score of zero. A final score of
                // 0 leaves LastHighScore at 0.
                yield return Keys.Enter;
                Player ava = GameRun.Ava;
                Assert.Equal(GameState.Playing, FirstLoadMenuScreen.state);
                Assert.Equal(ava.MaxVita, ava.Vita);
                Assert.Equal(0, ava.Stats.Score);
                Assert.Equal(1, LevelManager.CurrentLevel);
                Assert.Equal(0, FirstLoadMenuScreen.LastHighScore);

                // With gold and the option both on, a game over at 12345 is saved at index 1,
                // between 12500 and 12263. The score is written to the save file and sent as the
                // only LIVE entry.
                Gamer.SignedInGamers[PlayerIndex.One].IsSignedInToLive = true;
                Gamer.SignedInGamers[PlayerIndex.One].Privileges.AllowOnlineSessions = true;
                FirstLoadMenuScreen.AllowNetworkScores = true;
                LevelManager.CurrentLevel = 20;
                ava.Stats.Score = 12345;
                ava.Vita = 0;
                yield return null;
                Assert.Equal(12345, FirstLoadMenuScreen.LastHighScore);
                Assert.Equal("Player1", GameProperties.SaveGameData.HighScores[1].name);
                string file = Path.Combine(StorageDevice.RootPath, "Ava the Firefly", "all_user_scores_local.dat");
                Assert.Contains("<score>12345</score>", File.ReadAllText(file));
                Highscore[] live = new Highscore[45];
                Assert.Equal(1, HighscoreComponent.Global.GetHighscores(live));
                Assert.Equal(12345, live[0].Score);
                // Within 30 updates the game-over panel slides down more than 100 from its hidden
                // position.
                float hidden = GameRun.Field<Vector2>(GameRun.Menu, "GameOverHiddenPos").Y;
                foreach (object step in Updates(30))
                    yield return step;
                Assert.True(GameRun.Field<Vector2>(GameRun.Menu, "GameOverPosition").Y > hidden + 100);

                // X from game over returns to the main menu and resets the level to 1.
                yield return Keys.X;
                Assert.Equal(GameState.MainMenu, FirstLoadMenuScreen.state);
                Assert.Equal(1, LevelManager.CurrentLevel);
            }
            Assert.True(GameRun.Play(Script()));
        }

        [Fact]
        public void SpriteTesterDrawsTheMonkeyAndWalksAndAnimatesItWithTheLeftStick()
        {
            // Set by the addOn hook when Play builds the game, before the script starts.
            SpriteTester tester = null;
            IEnumerable<object> Script()
            {
                // One update runs first so the tester has placed the monkey before its start
                // position is read.
                yield return null;
                float startX = GameRun.Field<Vector2>(tester, "MonkeyPosition").X;
                GameRun.Key(Keys.Right, true);
                int frames = 0, lastFrame = 0;
                for (int i = 0; i < 40; i++)
                {
                    yield return null;
                    // The display rectangle's X is taken as the animation frame, and each change
                    // counts as one frame step.
                    int frame = GameRun.Field<Rectangle>(tester, "MonkeyDisplayRect").X;
                    if (frame != lastFrame) frames++;
                    lastFrame = frame;
                }
                GameRun.Key(Keys.Right, false);
                // Holding Right moves the monkey more than 100 and steps its animation at least
                // three times.
                Assert.True(GameRun.Field<Vector2>(tester, "MonkeyPosition").X > startX + 100);
                Assert.True(frames >= 3);
            }
            Assert.True(GameRun.Play(Script(), addOn: game => tester = new SpriteTester(game)));
        }
    }
}
