/*
 * Runs one scene of play as a drawable game component. LoadContent builds the level picked by the
 * scene number, the player, drone and bat content, bloom and the stats panel layout, all through
 * one content manager. While the game state is Playing and the guide is hidden, Update slides the
 * stats panel and moves the player, scroll, drones and bats. It then handles towed drones reaching
 * the light, level-ups and game over. Draw layers the background, map, foreground, drones, bats,
 * player and stats panel in that order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using XNAHighscoreComponents;

namespace firefly
{
    class SpriteManager : Microsoft.Xna.Framework.DrawableGameComponent {
        private BloomComponent bloom;
        private ScreenManager screenManager;
        private ContentManager spriteManagerContent;

        private Random random = new Random();
        private Player firefly;
        private DroneManager droneManager;
        private int sceneNumber;
        private Level level;

        //Changing Variables
        private Texture2D debugRed;

        //stats
        private Vector2 StatsPosition = new Vector2();
        private Texture2D StatsTab;

        /// <summary>
        /// Panel rest heights. Update eases StatsPosition.Y toward yStatsOpen while showStats is
        /// true and toward yStatsClosed otherwise; LoadContent starts the panel at the open height,
        /// which matches showStats starting true.
        /// </summary>
        private float yStatsClosed = 740f;
        private float yStatsOpen = GameProperties.TitleSafeRect.Bottom - 100;

        /// <summary>
        /// Seven columns, one for each index of GameProperties.FireflyColors and
        /// firefly.Stats.InTow; Draw reads all three arrays with the same index, and Update shifts
        /// them together with the panel.
        /// </summary>
        private Vector2[] inTowFliesPos = new Vector2[7];
        private Vector2[] inScorePos = new Vector2[7];
        private Vector2[] inTowNumPos = new Vector2[7];
        private Rectangle inTowRect = new Rectangle(0, 0, 40, 40);
        private Vector2 autoRallyPos = new Vector2();
        private Vector2 scorePos = new Vector2();
        private Vector2 towPos = new Vector2();
        private Vector2 totalPos = new Vector2();
        private Vector2 levelPos = new Vector2(); 

        private bool showStats = true;
        public bool DelayOver = false;
        public float DelayPause = 2000;
        public float DelayCount = 0;

        /// <summary>
        /// Stores the scene number only; LoadContent turns 0 through 3 into Level_1 through
        /// Level_4.
        /// </summary>
        public SpriteManager(Game game, ScreenManager screenManager, int sceneNumber) : base(game) {
            this.sceneNumber = sceneNumber;
            this.screenManager = screenManager;
        }

        /// <summary>
        /// Restarts play: the player's meters return to their maxima, vibration stops, and the
        /// player goes back to the level start with fresh stats and no towed drones. The last high
        /// score and the level manager are cleared, and Enabled is set again because game over
        /// clears it.
        /// </summary>
        public void Reset() {
            firefly.Vita = firefly.MaxVita;
            firefly.Dash = firefly.MaxDash;
            firefly.Glow = firefly.MaxGlow;
            firefly.wasHit = false;
            firefly.DrawColorIndex = firefly.LastColorIndex;
            GamePad.SetVibration(InputManager.controllingPlayer, 0, 0);

            firefly.Stats.ResetStats();
            firefly.playerPosition.X = level.AvaStartPosition.X;
            firefly.playerPosition.Y = level.AvaStartPosition.Y;
            firefly.Drones.Clear();

            FirstLoadMenuScreen.LastHighScore = 0;
            LevelManager.Reset();
            Enabled = true;
        }

        protected override void LoadContent() {
                // Every asset below, including those the level, player, drone and bat loaders
                // fetch, goes through this manager, so DestroyContentManager's dispose unloads
                // them all.
                spriteManagerContent = new ContentManager(Game.Services, "Content");
                StatsTab = spriteManagerContent.Load<Texture2D>(@"GUI\StatsTab");
                // Centers the tab horizontally at the open height; each HUD position below is an
                // offset from this corner.
                StatsPosition = new Vector2(GameProperties.ScreenCenterPoint.X - StatsTab.Width / 2, yStatsOpen);
                scorePos = new Vector2(StatsPosition.X + 13, StatsPosition.Y + 10);
                towPos = new Vector2(StatsPosition.X + 13, StatsPosition.Y + 40);
                totalPos = new Vector2(StatsPosition.X + 13, StatsPosition.Y + 70);
                autoRallyPos = new Vector2(totalPos.X + 370, StatsPosition.Y + 70);
                levelPos = new Vector2(totalPos.X + 210, StatsPosition.Y + 70);

                for (int i = 0; i < inTowFliesPos.Length; i++) {
                    // Columns sit 57 pixels apart, starting 225 from the panel's left edge, and
                    // each count is 20 pixels right of its fly icon; for column 3 the icon is at X
                    // + 396 and the count at X + 416.
                    inTowFliesPos[i] = new Vector2(StatsPosition.X + (225 + 57 * i), StatsPosition.Y + 43);
                    inScorePos[i] = new Vector2(StatsPosition.X + (225 + 57 * i), scorePos.Y);
                    inTowNumPos[i] = new Vector2(StatsPosition.X + (245 + 57 * i), StatsPosition.Y + 40);
                }

                droneManager = new DroneManager();
                droneManager.LoadContent(spriteManagerContent);
                BatManager.LoadContent(spriteManagerContent);

                debugRed = spriteManagerContent.Load<Texture2D>(@"debug\debugRed");

                // Scene numbers 0 to 3 pick the level; its animation's content is loaded right
                // after through the same manager.
                switch (sceneNumber) {
                    case 0:
                        level = new Level_1(spriteManagerContent);
                        level.LevelAnimation.LoadContent(spriteManagerContent);
                        break;
                    case 1:
                        level = new Level_2(spriteManagerContent);
                        level.LevelAnimation.LoadContent(spriteManagerContent);
                        break;
                    case 2:
                        level = new Level_3(spriteManagerContent);
                        level.LevelAnimation.LoadContent(spriteManagerContent);
                        break;
                    case 3:
                        level = new Level_4(spriteManagerContent);
                        level.LevelAnimation.LoadContent(spriteManagerContent);
                        break;
                }

                firefly = new FireflyPlayer(new Vector2(level.AvaStartPosition.X, level.AvaStartPosition.Y));
                firefly.LoadContent(spriteManagerContent);
                firefly.collisionManager.levelRef = level;

                bloom = new BloomComponent(Game);
                // The flag is static on FirstLoadMenuScreen, so only the first SpriteManager to
                // load adds a bloom component to Game.Components.
                if (!FirstLoadMenuScreen.BloomComponentAdded) {
                    Game.Components.Add(bloom);
                }
                FirstLoadMenuScreen.BloomComponentAdded = true;

                // Lower DrawOrder draws first: this scene, then bloom, then the screen manager on
                // top.
                DrawOrder = 0;
                bloom.DrawOrder = 1;
                screenManager.DrawOrder = 2;

                base.LoadContent();
        }

        public override void Draw(GameTime gameTime) {
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            //**** Draw Background ****//
            level.LevelAnimation.DrawBackground(gameTime, spriteBatch);
            
            // A batch of its own, ended before DrawForeground, because the level animation begins
            // its own batches on the same SpriteBatch.
            spriteBatch.Begin();
            if(level.MapTexture[0]!=null)spriteBatch.Draw(level.MapTexture[0], level.getMapTexturePosition(), Color.White);
            spriteBatch.End();
            
            //**** Draw Foreground ****//
            level.LevelAnimation.DrawForeground(gameTime, spriteBatch);

            //**** Draw Free Drones ****//
            DroneManager.DrawFreeDrones(spriteBatch);
            BatManager.DrawBats(spriteBatch);

            //**** Draw Ava ****//
            firefly.DrawPlayer(gameTime, spriteBatch, level.offset);

            // The HUD is drawn last, in one batch over the scene, whether the panel is open or
            // closed; it follows wherever the slide has left it.
            spriteBatch.Begin();

            //**** Draw Stats ****//
            spriteBatch.Draw(StatsTab, StatsPosition, Color.White);
            spriteBatch.DrawString(Fonts.Jobbernole18, ("Score: " + firefly.Stats.Score),
                scorePos, Color.White);
            
            spriteBatch.DrawString(Fonts.Jobbernole18, ("In Tow: "),
                towPos, Color.White);           
            spriteBatch.DrawString(Fonts.Jobbernole18, ("Total in Tow: " + firefly.Drones.Count),
                totalPos, Color.White);            
            spriteBatch.DrawString(Fonts.Jobbernole18, ("Level: " + (LevelManager.CurrentLevel)),
                levelPos, Color.White);
            spriteBatch.DrawString(Fonts.Jobbernole18, "Auto-rally: " + GameHelper.getOnOffStringForBool(firefly.autoRally),
                autoRallyPos, Color.White);

            //**** Ava's Stats ****//
            for (int i = 0; i < inTowFliesPos.Length; i++) {
                // Draws the 40 by 40 source region of the fly sprite at half scale, tinted with
                // the column's color.
                spriteBatch.Draw(firefly.Fly, inTowFliesPos[i], inTowRect, GameProperties.FireflyColors[i], 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Fonts.Jobbernole18, ("" + firefly.Stats.InTow[i]),
                    inTowNumPos[i], GameProperties.FireflyColors[i]);
                // Point value per color; with a scoreIncrement of 10, column 0 would read 10 and
                // column 6 would read 70.
                spriteBatch.DrawString(Fonts.Jobbernole18, "" + ((i + 1) * GameProperties.scoreIncrement),
                    inScorePos[i], GameProperties.FireflyColors[i]);
            }
                        
            spriteBatch.End();
        }

        public override void Update(GameTime gameTime) {
            // Outside the Playing state, or while the guide overlay is open, nothing in play
            // advances; only base.Update runs.
            if ((FirstLoadMenuScreen.state == GameState.Playing) && !Guide.IsVisible) {
                if (InputManager.IsGamePadLeftShoulderTriggered()) {
                    if (showStats) showStats = false;
                    else showStats = true;
                }

                if (showStats) {
                    if (StatsPosition.Y > yStatsOpen) {
                        // Moves 1/40 of the remaining distance each frame, which eases the panel
                        // toward its target without ever quite arriving. StatsPosition changes
                        // last, so the child elements below step by the same amount as the panel.
                        scorePos.Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                        towPos.Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                        totalPos.Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                        levelPos.Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                        autoRallyPos.Y -= (StatsPosition.Y - yStatsOpen) / 40f;

                        for (int i = 0; i < inTowFliesPos.Length; i++) {
                            inTowFliesPos[i].Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                            inTowNumPos[i].Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                            inScorePos[i].Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                        }
                        // For a panel 120 pixels below its open height, the first step is 3 pixels
                        // and the next 2.925, so the gap shrinks by 2.5 percent each frame.
                        StatsPosition.Y -= (StatsPosition.Y - yStatsOpen) / 40f;
                    }
                }
                else {
                    // Mirrors the opening slide: each element moves down 1/40 of the remaining gap
                    // to the closed height.
                    if (StatsPosition.Y < yStatsClosed) {
                        scorePos.Y += (yStatsClosed - StatsPosition.Y) / 40f;
                        towPos.Y += (yStatsClosed - StatsPosition.Y) / 40f;
                        totalPos.Y += (yStatsClosed - StatsPosition.Y) / 40f;
                        levelPos.Y += (yStatsClosed - StatsPosition.Y) / 40f;
                        autoRallyPos.Y += (yStatsClosed - StatsPosition.Y) / 40f;

                        for (int i = 0; i < inTowFliesPos.Length; i++) {
                            inTowFliesPos[i].Y += (yStatsClosed - StatsPosition.Y) / 40f;
                            inTowNumPos[i].Y += (yStatsClosed - StatsPosition.Y) / 40f;
                            inScorePos[i].Y += (yStatsClosed - StatsPosition.Y) / 40f;
                        }
                        StatsPosition.Y += (yStatsClosed - StatsPosition.Y) / 40f;
                    }
                }
                
                //**** Update Ava Objects ****//
                firefly.UpdatePlayer(gameTime, level.offset);

                // The player moves first, then the level scrolls from the player's hit rectangle,
                // and the animation and later updates receive the offset after that scroll.
                level.UpdateScroll(firefly.HitRectangle);
                level.LevelAnimation.UpdateAnimation(gameTime, level.offset);

                //**** Update Free Drones ****//
                DroneManager.UpdateDrones(gameTime, level.offset);
                BatManager.UpdateBats(gameTime, level.offset, firefly.PlayerPosition);

                //**** Determine if drones are in light source ****//
                firefly.collisionManager.IsFireflyInLight(firefly.playerPosition, level.LightSourceRect);
                // A towed drone inside the light source sets LightSourceRingOut on the level
                // animation.
                if (firefly.collisionManager.IsFireflyDroneInLight(firefly.Drones, level.LightSourceRect)) {
                    level.LevelAnimation.LightSourceRingOut = true;
                }
                // Drones listed in DronesToCashIn leave the towed list before MaintainDroneList
                // gets the towed count, so that count excludes them.
                for (int i = 0; i < DroneManager.DronesToCashIn.Count; i++)
                    firefly.Drones.Remove(DroneManager.DronesToCashIn[i]);

                //**** Maintain drone count ****//
                DroneManager.MaintainDroneList(firefly.Drones.Count);
                BatManager.MaintainBatList();
                if(firefly.IsGlowing) BatManager.SlowBats(firefly.PlayerPosition);

                //**** Level up player ****//
                if (firefly.Stats.Score > (LevelManager.CurrentLevel * LevelManager.ScorePerLevelChange)) {                    
                    // Level-up fires once the score passes CurrentLevel times ScorePerLevelChange;
                    // at level 2 with 1000 per level, a score of 2001 triggers it. Reseeding from
                    // the seconds part of the game clock picks commentary 0 to 6.
                    random = new Random(gameTime.TotalGameTime.Seconds);
                    AudioManager.PlayLevelUpCommentary(random.Next(0, 7));
                    firefly.Vita = firefly.MaxVita;
                    firefly.Glow = firefly.MaxGlow;
                    level.LevelAnimation.LightSourceRingOut = true;
                    
                    LevelManager.NextLevel();
                    
                    for (int j = 0; j < 30; j++) {
                        Particle p = new Particle();
                        // Seeding with j makes the 30-particle burst the same on every level-up.
                        // Since Next excludes its upper bound, x is -5 to 4 over 4000 (-0.00125 to
                        // 0.001) and y is -7 to 6 over 5000.
                        random = new Random(j);
                        float x = random.Next(-5, 5) / 4000f;
                        float y = random.Next(-7, 7) / 5000f;
                        p.Initialize(level.LevelAnimation.LightSourceRingPosition, new Vector2(x, y), new Vector2(x, y), 2000, 0.8f, 0f, 0f, Rectangle.Empty);
                        level.LevelAnimation.LightList.Add(p);
                    }
                }

                //**** Test for gameover ****//
                if (FirstLoadMenuScreen.state == GameState.Playing) {
                    // On game over, the score is kept for the menu, the state leaves Playing, and
                    // death commentary 0 to 7 plays before the scores are stored.
                    if (firefly.Vita <= 0) {
                        random = new Random(gameTime.TotalGameTime.Seconds);
                        FirstLoadMenuScreen.LastHighScore = firefly.Stats.Score;
                        FirstLoadMenuScreen.state = GameState.GameOver;
                        AudioManager.PlayDeathCommentary(random.Next(0, 8));
                        // Any exception from the high score, network or save calls is written to
                        // the console and swallowed, so the component is disabled below either
                        // way.
                        try {
                            HighScoreEntry currentScore =
                                new HighScoreEntry(InputManager.controllingPlayer.ValidGamerTag(),
                                    firefly.Stats.Score);

                            GameHelper.checkAndUpdateHighScore(currentScore);

                            if (FirstLoadMenuScreen.AllowNetworkScores) {
                                if (InputManager.controllingPlayer.IsConnectedGoldToLIVE())
                                    HighscoreComponent.Global.SetNewScore(InputManager.controllingPlayer,
                                        firefly.Stats.Score, "YOUR_HIGHSCORE_KEY");
                                else {
                                    // Clearing the flag skips network submission on every later
                                    // game over until something sets it again.
                                    FirstLoadMenuScreen.AllowNetworkScores = false;
                                }
                            }
                            SaveGameManager.SaveGame(GameProperties.SaveGameData, screenManager);
                        }
                        catch (Exception e) {
                            Console.WriteLine("in spriteManager()" + e.Message);
                        }
                    
                        // Disabling stops Update only; Draw depends on Visible, so the scene keeps
                        // drawing until Reset enables the component again.
                        Enabled = false;
                    }
                }
                
            }
                       
            base.Update(gameTime);
        }

        /// <summary>
        /// Disabling first keeps Update from using assets that the dispose unloads; GC.Collect then
        /// forces a collection.
        /// </summary>
        public void DestroyContentManager() {
            Enabled = false;            
            spriteManagerContent.Dispose();
            GC.Collect();
        }
    }
}
