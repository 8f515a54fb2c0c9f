/*
 * Runs the game's front end and its in-game overlays from one screen, switching on the static
 * GameState field. The sequence goes from a fading logo to a controller claim and storage device
 * pick, then to the main menu with its options list, scene select, how-to-play, credits and high
 * scores. While a scene runs, the same screen draws the pause and game-over overlays. Update
 * advances frame counters that drive the logo fade, the blinking prompts, the thumbnail scaling
 * and the polling of the asynchronous storage selector. HandleInput moves between states on
 * gamepad presses, and Draw renders whichever state is current. LoadContent has to run before
 * Update or Draw, because both use the effect, textures and positions it sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using XNAHighscoreComponents;

namespace firefly
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class FirstLoadMenuScreen : MenuScreen
    {
        public static bool BloomComponentAdded = false;
        bool playedTitleOnce = false;

        #region Variables

        #region FadeIn/Out Variables

        
        /// <summary>
        /// Number of Update calls that must pass before HandleInput reacts to anything but the main
        /// menu, and before the menu fade-in starts; at 60 updates a second that is four seconds.
        /// </summary>
        int LOGOTIME = 240;
        /// <summary>
        /// Counts Update calls and is never reset here. It gates the logo and input phases, and its
        /// value modulo 3 sets the pace of the prompt blink.
        /// </summary>
        int LOGOCOUNT = 0;
        /// <summary>
        /// Holds the count returned by the high score component when the high score entry is
        /// selected.
        /// </summary>
        public static int numberScores;
        /// <summary>
        /// Amount startFade changes on every third update. Going down from 255 it takes 18 steps to
        /// drop below zero (255 - 15*18 = -15), which is 54 updates. Going up from 1 it takes 17
        /// steps to pass 255, which is 51 updates.
        /// </summary>
        int CURSOR_BLINK_RATE = 15;
        /// <summary>
        /// Added to LOGOFADE on each update once LOGOCOUNT passes 50. From 0 it reaches 250 after
        /// 25 steps, and one more step gives 260, which is clamped to 254, so the logo is fully
        /// shown by about update 77.
        /// </summary>
        int LOGOFADE_RATE = 10;
        int LOGOFADE = 0;
        /// <summary>
        /// Current alpha, from 0 to 255, of startColor; Update moves it down and up to make the
        /// prompts and button icons blink.
        /// </summary>
        public int startFade = 255;
        /// <summary>
        /// True while startFade is falling and false while it is rising; it flips at each end of
        /// the 0–255 range.
        /// </summary>
        bool startCycle = true;
        public HighScoreView highScoreView;
        /// <summary>
        /// White tint whose alpha Update copies from startFade each frame; every blinking label and
        /// button icon is drawn with it.
        /// </summary>
        Color startColor = new Color(255, 255, 255, 255);

        //dream title
        Texture2D AvaTitleTexture;
        /// <summary>
        /// Set in LoadContent so the title is centred horizontally, 10 pixels below the top of the
        /// title-safe area.
        /// </summary>
        Vector2 AvaTitlePosition;

        //main menu rendering
        Texture2D MenuTexture;
        Texture2D MenuSelectedTexture;

        //game over
        Texture2D GameOverTexture;
        /// <summary>
        /// Where the game-over panel rests once it has slid in: centred on the screen.
        /// </summary>
        Vector2 GameOverVisiblePos;
        /// <summary>
        /// Start point for the panel: off the top of the screen, its full height plus 20 pixels
        /// above y = 0.
        /// </summary>
        Vector2 GameOverHiddenPos;
        /// <summary>
        /// Live panel position. Draw eases it from the hidden point toward the visible one, and
        /// HandleInput puts it back to hidden when leaving game over.
        /// </summary>
        Vector2 GameOverPosition;
        /// <summary>
        /// Score text position, kept 270 across and 172 down from the panel and moved by the same
        /// amount as the panel on each frame.
        /// </summary>
        Vector2 GameOverScorePosition;

        //logo
        Texture2D DWlogoTexture;
        Vector2 DWlogoPosition;

        //cursors
        Texture2D XButton;
        Texture2D YButton;
        Texture2D AButton;
        Texture2D BButton;
        Texture2D AButtonTexture;
        /// <summary>
        /// Heading anchor centred on screen, 40 pixels below the top of the title-safe area; used
        /// for centred text on the how-to, high score and pause screens.
        /// </summary>
        Vector2 TitleTop = new Vector2((GameProperties.ScreenCenterPoint.X), GameProperties.TitleSafeRect.Top + 40);
        /// <summary>
        /// The bottom-left Y button icon for the trial "Buy" prompt; the label sits 50 to its right
        /// and 10 lower.
        /// </summary>
        Vector2 YBuyPos = new Vector2(GameProperties.TitleSafeRect.Left + 15, GameProperties.TitleSafeRect.Bottom - 95);
        Vector2 BuyTextPos = new Vector2(GameProperties.TitleSafeRect.Left + 65, GameProperties.TitleSafeRect.Bottom - 85);
        Vector2 DWLegalPos = new Vector2(GameProperties.ScreenCenterPoint.X, GameProperties.TitleSafeRect.Bottom - 20);
        /// <summary>
        /// Anchor of the centred Play/Back label near the bottom right. The button icon beside it
        /// (AStartGamePos) and the pause labels are all placed relative to this point.
        /// </summary>
        Vector2 StartGamePos = new Vector2(GameProperties.TitleSafeRect.Right - 100, GameProperties.TitleSafeRect.Bottom - 50);
        /// <summary>
        /// Filled in the constructor as 90 left and 25 up from StartGamePos, which puts the A or B
        /// icon just left of its centred label.
        /// </summary>
        Vector2 AStartGamePos = new Vector2();

        /// <summary>
        /// Game component that runs the chosen scene. StartGameInScene replaces it on each start,
        /// HandleInput resets it on a game-over retry, and exiting from pause disables it.
        /// </summary>
        SpriteManager spriteManager;

        //pause screen

        Texture2D PauseBG;
        /// <summary>
        /// Fixed 1280 by 720 rectangle; the pause backdrop is stretched to it.
        /// </summary>
        Rectangle PauseBGRect = new Rectangle(0, 0, 1280, 720);
        Vector2 PauseGameExitPos = new Vector2();
        /// <summary>
        /// These four are computed in LoadContent from StartGamePos and from the viewport's
        /// title-safe area.
        /// </summary>
        Vector2 PauseGameBackPos = new Vector2();
        Vector2 XPauseGamePos = new Vector2();
        Vector2 BPauseGamePos = new Vector2();

        //menu
        Effect MainMenuEffect;
        /// <summary>
        /// Set once a controller has been claimed. Together with SaveStatusOk and LoadRequested it
        /// drives the storage selection sequence in Update until a device is loaded.
        /// </summary>
        private Boolean ReadyToSave = false;
        /// <summary>
        /// Becomes true after a save game has been loaded or created, which stops the storage
        /// sequence from running again.
        /// </summary>
        private Boolean SaveStatusOk = false;
        /// <summary>
        /// Index into OptionsEntries and GameProperties.OptionsMessage; HandleInput wraps it at
        /// both ends.
        /// </summary>
        protected Int32 optionsSelectedEntry = 0;
        /// <summary>
        /// Intensity passed to the menu effect. Update lowers it by 0.5 per update after the logo
        /// time until it is no longer above 1, which takes 78 updates from 40.
        /// </summary>
        float startIntensity = 40;
        /// <summary>
        /// True between starting the storage selector and its completion being handled, so the
        /// selector is only started once per attempt.
        /// </summary>
        private Boolean LoadRequested = false;
        /// <summary>
        /// Handle from BeginShowStorageDeviceSelector; Update polls IsCompleted on it each frame.
        /// </summary>
        IAsyncResult result;
        /// <summary>
        /// Options entries are held apart from the base MenuEntries, so this class does their
        /// navigation and drawing itself.
        /// </summary>
        List<MenuEntry> OptionsEntries = new List<MenuEntry>();
        /// <summary>
        /// Set in LoadContent to 110 pixels below the last options entry; the help text for the
        /// highlighted option is centred there.
        /// </summary>
        private Vector2 OptionsTextPos = new Vector2();

        //credits
        Vector2 ControlsPosition;
        Vector2 AlnenixPos;
        Vector2 KPPos;
        Vector2 JWATTPos;
        Vector2 GFETextPos;
        Vector2 GFEWWWPos;
        Vector2 GFELegalPos;
        Vector2 GFETexturePos;
        Texture2D GFETexture;
        Texture2D ControlsTexure;

        //how to play
        Vector2 HowToPlayPosition;

        //menu entries
        MenuEntry startEntry;
        MenuEntry howToEntry;
        MenuEntry optionsEntry;
        MenuEntry creditsEntry;
        MenuEntry highScoreEntry;
        MenuEntry exitEntry;

        MenuEntry avaCommentaryEntry;
        MenuEntry soundEffectsEntry;
        MenuEntry allowNetworkScoreEntry;
        MenuEntry styleEntry;

        //scene select menu
        FireflyScenes selectedScene = FireflyScenes.ItalianLake;
        Texture2D LevelSelectCursor;
        /// <summary>
        /// Copied from the selected thumbnail's scale each Update, so the cursor grows with it.
        /// </summary>
        float LevelSelectCursorScale = 1;
        Vector2 LevelSelectCursorPosition = new Vector2();
        /// <summary>
        /// The four arrays below are indexed by the scene's int value.
        /// </summary>
        Texture2D[] levelTexture = new Texture2D[4];
        Vector2[] levelPrePosition = new Vector2[4];
        /// <summary>
        /// The selected thumbnail grows by levelScaleInc per update up to this value; from 1 that
        /// is about 25 updates (1 + 0.02*25 = 1.5). The other thumbnails shrink back toward 1 by
        /// the same step.
        /// </summary>
        float levelSelectedMaxScale = 1.5f;
        float levelScaleInc = 0.02f;
        float[] levelScale = new float[4];
        Texture2D LockedLevel;
        Vector2 LevelSelectPosition;
        Vector2 SceneNamePosition;
        Vector2 DemoWarningPosition;
        /// <summary>
        /// Centre of the first scene's thumbnail, used as the origin for all four thumbnails and
        /// the cursor so they scale around their centres.
        /// </summary>
        Vector2 levelOrigin;

        //press a
        Texture2D PressATexture;
        /// <summary>
        /// Scale of the "press A" prompt. It changes by 0.01 on each blink step, shrinking toward 1
        /// while fading out and growing toward 3 while fading in.
        /// </summary>
        float PressAScale = 1;
        Texture2D MenuBG;
        Vector2 PressAPosition;
        Vector2 PressAOrigin;
        /// <summary>
        /// The web address under the logo is centred here, 40 pixels above the bottom of the safe
        /// area.
        /// </summary>
        private Vector2 wwwPosition = new Vector2(GameProperties.ScreenCenterPoint.X, GameProperties.TitleSafeRect.Bottom - 40);
        #endregion

        #region Menu Variables

        #region Enums

        #region GameState
        /// <summary>
        /// Which type of Scene we are in. 
        /// </summary>
        public static GameState state = GameState.DWLogo;
        #endregion

        #region MainMenuState
        /// <summary>
        /// Where the user is in the main menu
        /// </summary>
        public static MainMenuState mainMenuState = MainMenuState.Main;
        #endregion

        #endregion

        /// <summary>
        /// Incremented on each HandleInput call after the logo time has passed.
        /// </summary>
        int updateCount = 0;
        /// <summary>
        /// Checked before a scene may start and before the locked message is drawn. The constructor
        /// unlocks the first two scenes, and Update unlocks the other two whenever the game is not
        /// in trial mode.
        /// </summary>
        public static bool[] SceneUnlocked = new bool[4];
        /// <summary>
        /// Toggled from the options list, and only when the controlling player is signed in with a
        /// LIVE Gold account outside trial mode.
        /// </summary>
        public static bool AllowNetworkScores = false;
        /// <summary>
        /// Switched by X on the high score screen; it chooses which heading and toggle label Draw
        /// shows.
        /// </summary>
        public static HighScoreType scoreType = HighScoreType.Local;
        bool AButtonPressed = false;
        /// <summary>
        /// Buffer of 45 entries that GetHighscores fills when the high score entry is selected.
        /// </summary>
        public static Highscore[] networkScores = new Highscore[45];
        /// <summary>
        /// Score shown on the game-over panel.
        /// </summary>
        public static int LastHighScore = 0;
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public FirstLoadMenuScreen() 
        {
            // Create our menu entries.
            startEntry = new MenuEntry("Play");
            // All main entries start at a placeholder position; LoadContent replaces it once the
            // entry textures are known.
            startEntry.Font = Fonts.Jobbernole24;
            startEntry.Position = new Vector2(500f, 0f);
            startEntry.Selected += StartGameSelected;

            howToEntry = new MenuEntry("How to Play");
            howToEntry.Font = Fonts.Jobbernole24;
            howToEntry.Position = new Vector2(500f, 0f);
            howToEntry.Selected += HowToSelected;

            creditsEntry = new MenuEntry("Credits");
            creditsEntry.Font = Fonts.Jobbernole24;
            creditsEntry.Position = new Vector2(500f, 0f);
            creditsEntry.Selected += CreditsSelected;

            optionsEntry = new MenuEntry("Options");
            optionsEntry.Font = Fonts.Jobbernole24;
            optionsEntry.Position = new Vector2(500f, 0f);
            optionsEntry.Selected += OptionsSelected;

            highScoreEntry = new MenuEntry("High Scores");
            highScoreEntry.Font = Fonts.Jobbernole24;
            highScoreEntry.Position = new Vector2(500f, 0f);
            highScoreEntry.Selected += HighScoresSelected;

            exitEntry = new MenuEntry("Exit");
            exitEntry.Font = Fonts.Jobbernole24;
            exitEntry.Position = new Vector2(500f, 0f);
            exitEntry.Selected += ExitSelected;

            // The order of these adds is the top-to-bottom order on screen, since LoadContent
            // stacks the entries upward from the last one.
            MenuEntries.Add(startEntry);
            MenuEntries.Add(howToEntry);
            MenuEntries.Add(creditsEntry);
            MenuEntries.Add(optionsEntry);

            MenuEntries.Add(highScoreEntry);
            MenuEntries.Add(exitEntry);
            
            // Option labels are built from the current settings, so the text matches the stored
            // values when the menu first appears.
            avaCommentaryEntry = new MenuEntry("Ava Commentary - " + GameHelper.getOnOffStringForBool(GameProperties.AvaCommentary));
            avaCommentaryEntry.Font = Fonts.Jobbernole18;
            avaCommentaryEntry.Position = new Vector2(500f, 0f);
            avaCommentaryEntry.Selected += AvaCommentarySelected;
            OptionsEntries.Add(avaCommentaryEntry);

            soundEffectsEntry = new MenuEntry("Sound Effects - " + GameHelper.getOnOffStringForBool(GameProperties.SoundEffects));
            soundEffectsEntry.Font = Fonts.Jobbernole18;
            soundEffectsEntry.Position = new Vector2(500f, 0f);
            soundEffectsEntry.Selected += SoundEffectsSelected;
            OptionsEntries.Add(soundEffectsEntry);

            allowNetworkScoreEntry = new MenuEntry("LIVE Highscores - " + GameHelper.getOnOffStringForBool(AllowNetworkScores));
            allowNetworkScoreEntry.Font = Fonts.Jobbernole18;
            allowNetworkScoreEntry.Position = new Vector2(500f, 0f);
            allowNetworkScoreEntry.Selected += ShareScoresSelected;
            OptionsEntries.Add(allowNetworkScoreEntry);

            styleEntry = new MenuEntry("Firefly Style - " + GameProperties.FireflyStyle);
            styleEntry.Font = Fonts.Jobbernole18;
            styleEntry.Position = new Vector2(500f, 0f);
            styleEntry.Selected += StyleSelected;
            OptionsEntries.Add(styleEntry);


            //initialize positions
            AStartGamePos = new Vector2(StartGamePos.X - 90, StartGamePos.Y - 25);

            //level scale initialize
            levelScale[(int)FireflyScenes.ItalianLake] = levelSelectedMaxScale;

            // Unselected thumbnails start at normal size. The first scene starts fully enlarged
            // because selectedScene starts on it.
            levelScale[(int)FireflyScenes.Something1] = 1;
            levelScale[(int)FireflyScenes.Something2] = 1;
            levelScale[(int)FireflyScenes.Something3] = 1;

            // Only the first two scenes are open at start; the other two depend on trial mode,
            // checked each Update.
            SceneUnlocked[(int)FireflyScenes.ItalianLake] = true;
            SceneUnlocked[(int)FireflyScenes.Something1] = true;


        }
        #endregion

        #region Handle Input
        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        public void StartGameSelected(object sender, EventArgs e)
        {
            // Play does not start a game; it opens the scene picker, where A starts the chosen
            // scene.
            state = GameState.SelectScene;
        }
        public void HighScoresSelected(object sender, EventArgs e)
        {
            //  non blocking
            numberScores = HighscoreComponent.Global.GetHighscores(networkScores);


                // The screen switches as soon as GetHighscores returns, with its count stored in
                // numberScores.
                state = GameState.HighScore;
  
         }
        public void CreditsSelected(object sender, EventArgs e)
        {
            state = GameState.Credits;
        }
        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        public void ExitSelected(object sender, EventArgs e)
        {
            // Closes the whole game, not just this screen.
            ScreenManager.Game.Exit();
        }

        public void OptionsSelected(object sender, EventArgs e)
        {
            // Only the sub-state changes. state stays MainMenu, and HandleInput then sends cursor
            // input to OptionsEntries instead of the base menu.
            mainMenuState = MainMenuState.Options;
        }
        public void HowToSelected(object sender, EventArgs e)
        {
            state = GameState.HowToPlay;
        }
        /// <summary>
        /// Cancelling the main menu does nothing.
        /// </summary>
        protected override void OnCancel()
        {       
        }
        /// <summary>
        /// Raises the Selected event of the highlighted options entry, which runs one of the toggle
        /// handlers below; the only caller passes optionsSelectedEntry itself.
        /// </summary>
        protected void OnOptionsSelectEntry(int entryIndex)
        {
            OptionsEntries[optionsSelectedEntry].OnSelectEntry();
        }
        /// <summary>
        /// Builds a fresh SpriteManager for the scene index and registers it as a game component,
        /// then switches to Playing so Draw skips the menu. A previous manager is first torn down
        /// and removed, so only one stays registered. On the first start the field is still null
        /// and the teardown is skipped.
        /// </summary>
        protected void StartGameInScene(int scene)
        {
            if (ScreenManager.Game.Components.Contains(spriteManager))
            {
                spriteManager.DestroyContentManager();
                ScreenManager.Game.Components.Remove(spriteManager);
            }
            spriteManager = new SpriteManager(ScreenManager.Game, ScreenManager, scene);

            ScreenManager.Game.Components.Add(spriteManager);
            state = GameState.Playing;
        }

        public void AvaCommentarySelected(object sender, EventArgs e)
        {
            // Flips the setting and rewrites the label so it shows the new on/off value.
            if (GameProperties.AvaCommentary)
                GameProperties.AvaCommentary = false;
            else
                GameProperties.AvaCommentary = true;

            avaCommentaryEntry.Text = "Ava Comments - " + GameHelper.getOnOffStringForBool(GameProperties.AvaCommentary);
        }

        public void SoundEffectsSelected(object sender, EventArgs e)
        {
            if (GameProperties.SoundEffects)
                GameProperties.SoundEffects = false;
            else
                GameProperties.SoundEffects = true;

            soundEffectsEntry.Text = "Sound Effects - " + GameHelper.getOnOffStringForBool(GameProperties.SoundEffects);
        }

        public void ShareScoresSelected(object sender, EventArgs e)
        {
            // In trial mode this option only shows a message box and nothing changes.
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new MessageBoxScreen("Get the full version to use this feature.", true, false));
            }
            else {
                // The flag flips only when the controlling player is connected to LIVE with Gold;
                // otherwise a sign-in message box is queued. The label is rewritten on every path,
                // so it always shows the current value.
                if(InputManager.controllingPlayer.IsConnectedGoldToLIVE()) {
                    if (AllowNetworkScores)
                        AllowNetworkScores = false;
                    else
                        AllowNetworkScores = true;

                   
                }else
                    ScreenManager.AddScreen(new MessageBoxScreen("Please login with a LIVE Gold account", true, false));
            }
            allowNetworkScoreEntry.Text = "LIVE Highscores - " + GameHelper.getOnOffStringForBool(AllowNetworkScores);
        }
        public void StyleSelected(object sender, EventArgs e)
        {
            // Two-way toggle between the two styles; the label shows the enum value's name.
            if(GameProperties.FireflyStyle == FireflyStyle.Butterfly)
                GameProperties.FireflyStyle = FireflyStyle.Firefly;
            else
                GameProperties.FireflyStyle = FireflyStyle.Butterfly;

            styleEntry.Text = "Firefly Style - " + GameProperties.FireflyStyle;
        }
#endregion

        #region LoadContent

        public override void LoadContent()
        {

            // Uses the game's shared content manager, so these assets are loaded there and not in
            // a manager owned by this screen.
            ContentManager content = ScreenManager.Game.Content;

            //Game Over
            GameOverTexture = content.Load<Texture2D>("GUI\\GameOver");
            // Hidden spot: the panel's full height plus 20 pixels above the screen, at the same X
            // as the visible spot, so the panel only slides vertically.
            GameOverHiddenPos = new Vector2(GameProperties.ScreenCenterPoint.X - GameOverTexture.Width / 2, -GameOverTexture.Height - 20);
            GameOverVisiblePos = new Vector2(GameProperties.ScreenCenterPoint.X - GameOverTexture.Width / 2, GameProperties.ScreenCenterPoint.Y - GameOverTexture.Height / 2);
            GameOverPosition = new Vector2(GameOverHiddenPos.X, GameOverHiddenPos.Y);
            // The score label keeps a fixed 270 by 172 offset from the panel's top-left corner.
            GameOverScorePosition = new Vector2(GameOverPosition.X + 270, GameOverPosition.Y + 172);

            //menu ui
            AButton = content.Load<Texture2D>("GUI\\Buttons\\AButton");
            XButton = content.Load<Texture2D>("GUI\\Buttons\\XButton");
            BButton = content.Load<Texture2D>("GUI\\Buttons\\BButton");
            YButton = content.Load<Texture2D>("GUI\\Buttons\\YButton");
            MenuBG = content.Load<Texture2D>("GUI\\MenuBG");
            //DWLogo
            DWlogoTexture = content.Load<Texture2D>("GUI\\Logo\\dwlogo");
            PressATexture = content.Load<Texture2D>("GUI\\PressA");
            AButtonTexture = content.Load<Texture2D>("GUI\\Buttons\\AButton");
            AvaTitleTexture = content.Load<Texture2D>("GUI\\Logo\\AvaTitle");

            //scene select
            LockedLevel = content.Load<Texture2D>("GUI\\LevelSelect\\Locked");

            //pause
            PauseBG = content.Load<Texture2D>("GUI\\pauseBG");

            //Mainmenu
            MenuTexture = content.Load<Texture2D>("GUI\\Menu\\MenuEntry");
            MenuSelectedTexture = content.Load<Texture2D>("GUI\\Menu\\MenuSelectedEntry");
            MainMenuEffect = content.Load<Effect>("Effects\\MainMenuEffect");
            // Starts the background effect at full intensity; Update lowers it during the fade-in
            // once the logo time is over.
            MainMenuEffect.Parameters["Intensity"].SetValue(startIntensity);

            //scene select
            LevelSelectCursor = content.Load<Texture2D>("GUI\\LevelSelect\\LevelCursor");

            //credits/controls
            ControlsTexure = content.Load<Texture2D>("GUI\\Controls");
            GFETexture = content.Load<Texture2D>("GUI\\Credits\\GreatestEverCD");

            //scene level select
            levelTexture[(int)FireflyScenes.ItalianLake] = content.Load<Texture2D>("GUI\\LevelSelect\\ItalianLake");
            levelTexture[(int)FireflyScenes.Something1] = content.Load<Texture2D>("GUI\\LevelSelect\\CityPark");
            levelTexture[(int)FireflyScenes.Something2] = content.Load<Texture2D>("GUI\\LevelSelect\\River");
            levelTexture[(int)FireflyScenes.Something3] = content.Load<Texture2D>("GUI\\LevelSelect\\Cottage");
            // Half the width and height of the first thumbnail; this one origin serves all
            // thumbnails and the cursor.
            levelOrigin = new Vector2(levelTexture[(int)FireflyScenes.ItalianLake].Width / 2, levelTexture[(int)FireflyScenes.ItalianLake].Height / 2);

            AvaTitlePosition = new Vector2(GameProperties.ScreenCenterPoint.X - AvaTitleTexture.Width / 2, GameProperties.TitleSafeRect.Top + 10);


            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Centres the logo in the viewport using integer halves of the leftover space.
            DWlogoPosition = new Vector2((viewport.Width - DWlogoTexture.Width) / 2, (viewport.Height - DWlogoTexture.Height) / 2);

            PauseGameBackPos = new Vector2(StartGamePos.X - 130, StartGamePos.Y + 35);
            PauseGameExitPos = new Vector2(StartGamePos.X - 130, StartGamePos.Y - 15);
            BPauseGamePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Right - 110,
                       ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 40);
            XPauseGamePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Right - 110,
                                   ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Bottom - 90);
            PressAPosition = new Vector2(GameProperties.ScreenCenterPoint.X, GameProperties.ScreenCenterPoint.Y + 50);
            PressAOrigin = new Vector2(PressATexture.Width / 2, PressATexture.Height / 2);

            // Anchor 10 pixels below the title art; the scene-select heading, the credit lines and
            // the scene name and warning are placed relative to it.
            LevelSelectPosition = new Vector2(GameProperties.ScreenCenterPoint.X, AvaTitlePosition.Y + AvaTitleTexture.Height + 10);
            HowToPlayPosition = new Vector2(GameProperties.ScreenCenterPoint.X, TitleTop.Y + 118 );
            ControlsPosition = new Vector2(GameProperties.ScreenCenterPoint.X - ControlsTexure.Width / 2, HowToPlayPosition.Y + 95);
            AlnenixPos = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 50);
            KPPos = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 90);
            JWATTPos = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 130);
            GFETextPos = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 190);

            highScoreView = new HighScoreView(new Vector2(GameProperties.ScreenCenterPoint.X - 500, TitleTop.Y + 60));

            GFETexturePos = new Vector2(GameProperties.ScreenCenterPoint.X - GFETexture.Width - 150, LevelSelectPosition.Y + 200);
            GFEWWWPos = new Vector2(GameProperties.ScreenCenterPoint.X - 80, LevelSelectPosition.Y + 220);
            GFELegalPos = new Vector2(GameProperties.ScreenCenterPoint.X - 80, LevelSelectPosition.Y + 280);

            // Thumbnail centres sit symmetrically around the screen centre at -(1.5w+99),
            // -(0.5w+33), +(0.5w+33) and +(1.5w+99), where w is the first thumbnail's width.
            // Adjacent centres are therefore w+66 apart; for w = 200 the offsets are -399, -133,
            // 133 and 399.
            levelPrePosition[(int)FireflyScenes.ItalianLake] = new Vector2(GameProperties.ScreenCenterPoint.X - (levelTexture[(int)FireflyScenes.ItalianLake].Width * 1.5f + 99), LevelSelectPosition.Y + 170);
            levelPrePosition[(int)FireflyScenes.Something1] = new Vector2(GameProperties.ScreenCenterPoint.X - (levelTexture[(int)FireflyScenes.ItalianLake].Width * 0.5f + 33), LevelSelectPosition.Y + 170);
            levelPrePosition[(int)FireflyScenes.Something2] = new Vector2(GameProperties.ScreenCenterPoint.X + (levelTexture[(int)FireflyScenes.ItalianLake].Width * 0.5f + 33), LevelSelectPosition.Y + 170);
            levelPrePosition[(int)FireflyScenes.Something3] = new Vector2(GameProperties.ScreenCenterPoint.X + (levelTexture[(int)FireflyScenes.ItalianLake].Width * 1.5f + 99), LevelSelectPosition.Y + 170);
            // The cursor starts on the first scene. Update moves it to the selected thumbnail each
            // frame after that.
            LevelSelectCursorPosition = levelPrePosition[(int)FireflyScenes.ItalianLake];
            SceneNamePosition = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 300);

            DemoWarningPosition = new Vector2(LevelSelectPosition.X, LevelSelectPosition.Y + 400);

            // Set the textures for menu entries
            startEntry.Texture = MenuTexture;
            howToEntry.Texture = MenuTexture;
            creditsEntry.Texture = MenuTexture;
            exitEntry.Texture = MenuTexture;
            optionsEntry.Texture = MenuTexture;
            highScoreEntry.Texture = MenuTexture;
            avaCommentaryEntry.Texture = MenuTexture;
            allowNetworkScoreEntry.Texture = MenuTexture;
            soundEffectsEntry.Texture = MenuTexture;
            styleEntry.Texture = MenuTexture;

            // Set the selected textures for menu entries
            startEntry.SelectedTexture = MenuSelectedTexture;
            howToEntry.SelectedTexture = MenuSelectedTexture;
            creditsEntry.SelectedTexture = MenuSelectedTexture;
            exitEntry.SelectedTexture = MenuSelectedTexture;
            optionsEntry.SelectedTexture = MenuSelectedTexture;
            highScoreEntry.SelectedTexture = MenuSelectedTexture;
            avaCommentaryEntry.SelectedTexture = MenuSelectedTexture;
            allowNetworkScoreEntry.SelectedTexture = MenuSelectedTexture;
            soundEffectsEntry.SelectedTexture = MenuSelectedTexture;
            styleEntry.SelectedTexture = MenuSelectedTexture;

            //main menu position
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                // Stacks entries upward from y = 530: the last entry sits at 530, and each earlier
                // one is its texture height plus 10 higher. With six entries 50 pixels tall, entry
                // 0 lands at 530 - 60*5 = 230. X is centred using integer halving.
                MenuEntries[i].Position = new Vector2(
                                (int)GameProperties.ScreenCenterPoint.X - (MenuEntries[i].Texture.Width / 2),
                                530 - ((MenuEntries[i].Texture.Height + 10) * (MenuEntries.Count - 1 - i))
                            );
            }

            for (int i = 0; i < OptionsEntries.Count; i++)
            {
                // Same bottom-up stacking for the options list, ending at y = 440. Four entries 50
                // pixels tall give 260, 320, 380 and 440.
                OptionsEntries[i].Position = new Vector2(
                                (int)GameProperties.ScreenCenterPoint.X - (OptionsEntries[i].Texture.Width / 2),
                                 (440 - ((OptionsEntries[i].Texture.Height + 10) * (OptionsEntries.Count - 1 - i)))
                            );
            }
            OptionsTextPos = new Vector2(GameProperties.ScreenCenterPoint.X, styleEntry.Position.Y + 110);

            // Runs after the entries have textures and positions, so the base screen sees them
            // fully set up.
            base.LoadContent();

        }
        #endregion

        #region HandleInput
        /// <summary>
        /// Respond to user input, changing selection.
        /// </summary>
        public override void HandleInput()
        {

            // Apart from the main-menu block at the end, input is ignored until the logo time has
            // passed.
            if (LOGOCOUNT > LOGOTIME)
            {
                // Any of the four pads can claim control. The first pad found pressing A or Start
                // becomes the controlling player. AButtonPressed stops further claims and hides
                // the prompt, and ReadyToSave starts the storage sequence in Update.
                if(state == GameState.SelectController) {
                    for (PlayerIndex playerIndex = PlayerIndex.One;  playerIndex <= PlayerIndex.Four; playerIndex++)
                    {
                        if ((GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed || GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed) && !AButtonPressed)
                        {
                            AButtonPressed = true;
                            InputManager.setControllingPlayer(playerIndex);
                            ReadyToSave = true;
                            break;
                        }
                    }
                }
                else if (state == GameState.SelectScene)
                {
                    // Left steps back through the scenes and wraps from the first to the last.
                    if (InputManager.IsGamePadLeftStickLeftTriggered() || InputManager.IsGamePadDPadLeftTriggered())
                    {
                        switch (selectedScene)
                        {
                            case FireflyScenes.ItalianLake:
                                selectedScene = FireflyScenes.Something3;
                                break;
                            case FireflyScenes.Something1:
                                selectedScene = FireflyScenes.ItalianLake;
                                break;
                            case FireflyScenes.Something2:
                                selectedScene = FireflyScenes.Something1;
                                break;
                            case FireflyScenes.Something3:
                                selectedScene = FireflyScenes.Something2;
                                break;
                        }
                    }
                    else if (InputManager.IsGamePadLeftStickRightTriggered() || InputManager.IsGamePadDPadRightTriggered())
                    {
                        // Right steps forward and wraps from the last to the first.
                        switch (selectedScene)
                        {
                            case FireflyScenes.ItalianLake:
                                selectedScene = FireflyScenes.Something1;
                                break;
                            case FireflyScenes.Something1:
                                selectedScene = FireflyScenes.Something2;
                                break;
                            case FireflyScenes.Something2:
                                selectedScene = FireflyScenes.Something3;
                                break;
                            case FireflyScenes.Something3:
                                selectedScene = FireflyScenes.ItalianLake;
                                break;
                        }
                    }
                    // A starts only an unlocked scene. On a locked one nothing happens here, and
                    // Draw shows the demo-only message instead.
                    if (InputManager.IsGamePadATriggered())
                    {
                        if (SceneUnlocked[(int)selectedScene])
                            StartGameInScene((int)selectedScene);
                    }
                    
                }
                else if (state == GameState.GameOver)
                {
                    // X leaves the game over for the main menu. It stops music, empties the drone
                    // and bat lists, puts the panel and score back at the hidden spot and resets
                    // the level manager. The panel reset is needed because Draw only eases the
                    // panel downward while it is above its visible spot.
                    if (InputManager.IsGamePadXTriggered())
                    {
                        AudioManager.StopMusic();
                        state = GameState.MainMenu;
                        DroneManager.DroneList.Clear();
                        BatManager.BatList.Clear();
                        GameOverPosition.Y = GameOverHiddenPos.Y;
                        GameOverScorePosition = new Vector2(GameOverPosition.X + 270, GameOverPosition.Y + 172);
                        LevelManager.Reset();
                    }
                    else if (InputManager.IsGamePadATriggered())
                    {
                        spriteManager.Reset();
                        DroneManager.DroneList.Clear();
                        BatManager.BatList.Clear();
                        state = GameState.Playing;
                        GameOverPosition.Y = GameOverHiddenPos.Y;
                        GameOverScorePosition = new Vector2(GameOverPosition.X + 270, GameOverPosition.Y + 172);
                    }
                    
                } else if (state == GameState.HighScore)
                {
                    if (InputManager.IsGamePadXTriggered())
                    {
                    
                        // Two-way toggle between the local and network score lists.
                        if (scoreType == HighScoreType.Local)
                            scoreType = HighScoreType.Network;
                        else
                            scoreType = HighScoreType.Local;
                    }
                }
                    else if (state == GameState.Paused)
                {
                    // X from pause disables the scene's component and returns to the menu. The
                    // component stays registered until the next StartGameInScene removes it.
                    if (InputManager.IsGamePadXTriggered())
                    {
                        AudioManager.StopMusic();
                        spriteManager.Enabled = false;
                        state = GameState.MainMenu;
                        DroneManager.DroneList.Clear();
                        BatManager.BatList.Clear();
                        GameOverPosition.Y = GameOverHiddenPos.Y;
                    }
                }
                // B backs out of the sub-screens to the main menu and resumes a paused game. B
                // inside the options list is handled separately below.
                if (InputManager.IsGamePadBTriggered())
                {
                    if (state == GameState.HowToPlay || state == GameState.Credits || state == GameState.SelectScene || state == GameState.HighScore)
                        state = GameState.MainMenu;
                    else if (state == GameState.Paused)
                        state = GameState.Playing;
                }
               
                // Start toggles between playing and paused.
                if (InputManager.IsGamePadStartTriggered())
                {
                    if (state == GameState.Playing)
                        state = GameState.Paused;
                    else if (state == GameState.Paused)
                        state = GameState.Playing;
                }
                
                // In trial mode, Y opens the marketplace when the guide is hidden and the player
                // may buy. Any exception is written to the console so input handling carries on.
                if (Guide.IsTrialMode)
                {
                    try
                    {
                        if (InputManager.IsGamePadYTriggered() && !Guide.IsVisible && InputManager.controllingPlayer.CanBuyGame())
                        {
                            Guide.ShowMarketplace(InputManager.controllingPlayer);
                            
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine("after guide is trial mode" + e.Message);
                    }
                }
                updateCount++;
            }
            // Main-menu input sits outside the logo-time gate. The options list is navigated here,
            // and the main list goes through the base screen's HandleInput.
            if (state == GameState.MainMenu)
            {
                if (mainMenuState == MainMenuState.Options)
                {

                    // Move to the previous menu entry?
                    if (InputManager.IsActionTriggered(InputManager.Action.CursorUp))
                    {
                        AudioManager.PlaySoundEffect(SoundEffectType.MenuMove);

                        // Moving up from the first entry wraps to the last: with four options, 0
                        // becomes 3.
                        optionsSelectedEntry--;
                        if (optionsSelectedEntry < 0)
                            optionsSelectedEntry = OptionsEntries.Count - 1;
                    }
                    // Move to the next menu entry?
                    if (InputManager.IsActionTriggered(InputManager.Action.CursorDown))
                    {
                        AudioManager.PlaySoundEffect(SoundEffectType.MenuMove);

                        optionsSelectedEntry++;
                        if (optionsSelectedEntry >= OptionsEntries.Count)
                            optionsSelectedEntry = 0;
                    }

                    // Accept or cancel the menu?
                    if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                    {
                        // Ok runs the highlighted option's toggle.
                        OnOptionsSelectEntry(optionsSelectedEntry);
                    }
                    //back to main
                    if (InputManager.IsGamePadBTriggered())
                    {
                        mainMenuState = MainMenuState.Main;
                    }
                }else
                    base.HandleInput();
            }
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, Boolean otherScreenHasFocus, Boolean coveredByOtherScreen)
        {
            // Stops rumble on the controlling pad in every state except active play.
            if(state != GameState.Playing)
                GamePad.SetVibration(InputManager.controllingPlayer, 0, 0);
            //demomode
            if (!Guide.IsTrialMode)
            {
                // Runs every frame, so once the game leaves trial mode the last two scenes open
                // without a restart.
                SceneUnlocked[(int)FireflyScenes.Something2] = true;
                SceneUnlocked[(int)FireflyScenes.Something3] = true;
            }

            LOGOCOUNT++;

            // Three phases in turn. First the logo fades in after update 50, ending at 254 around
            // update 77. After update 240 the state becomes MenuFadeIn and the effect intensity
            // drops by 0.5 per update, about 78 updates. On the next update the state moves on to
            // SelectController. Between updates 77 and 240 none of the branches runs and the logo
            // stays on screen.
            if ((LOGOFADE < 253) && (LOGOCOUNT > 50))
            {
                LOGOFADE += LOGOFADE_RATE;
                if (LOGOFADE > 253) LOGOFADE = 254;
            }
            else if ((startIntensity > 1) && (LOGOCOUNT > LOGOTIME))
            {
                state = GameState.MenuFadeIn;
                startIntensity -= .5f;
                MainMenuEffect.Parameters["Intensity"].SetValue(startIntensity);
            }
            else if (state == GameState.MenuFadeIn)
                state = GameState.SelectController;

            // Blink cycle run every third update. While fading, startFade falls by 15 and the
            // prompt shrinks toward scale 1; when startFade goes below 0 it is set to 1 and starts
            // rising. It then grows by 15 per step with the scale heading toward 3, and past 255
            // it is clamped and starts falling again.
            if (startCycle)
            {
                if ((LOGOCOUNT % 3 == 0))
                {
                    startFade -= CURSOR_BLINK_RATE;
                    if(PressAScale > 1)
                        PressAScale -= .01f;
                }
                if (startFade < 0)
                {
                    startCycle = false;
                    startFade = 1;
                }
            }
            else
            {
                if ((LOGOCOUNT % 3 == 0))
                {
                    startFade += CURSOR_BLINK_RATE;
                    if (PressAScale < 3)
                        PressAScale += .01f;
                }
                    
                if (startFade > 255)
                {
                    startCycle = true;
                    startFade = 255;
                }
            }
            // Copies the fade value into the shared tint's alpha; startFade stays within 0–255
            // here, so the byte cast keeps its value.
            startColor.A = (byte)startFade;
            //saving
            try
            {
                // Storage sequence, run while a controller has been claimed but no save is loaded.
                // Nothing is tried while the guide is visible or a selector is already pending. A
                // player who cannot save is shown the sign-in pane; otherwise the asynchronous
                // device selector is started and LoadRequested blocks a second start.
                if (ReadyToSave && !SaveStatusOk)
                {
                    if (!Guide.IsVisible && !LoadRequested)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "!guide visible, and LoadRequested"));
                        if (!InputManager.controllingPlayer.CanSaveOrLoadGame())
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "Sign in"));
                            Guide.ShowSignIn(1, false);
                        }
                        else
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "Show Selector"));
                            LoadRequested = true;

                            result = Guide.BeginShowStorageDeviceSelector(null, null);
                        }
                    }
                }
                // Polls the pending selector. With a connected device the save is loaded or
                // created, the menu opens, and SaveStatusOk ends the sequence for good. With no
                // device or a disconnected one, control returns to controller selection, and
                // AButtonPressed is cleared so a pad can claim again.
                if (LoadRequested && result.IsCompleted)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "LoadRequested"));

                    StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
                    LoadRequested = false;
                    if (device != null && device.IsConnected)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "Device is connected, not null"));
                        GameProperties.SaveGameData = SaveGameManager.LoadOrCreateNewSaveGame(device);
                        state = GameState.MainMenu;
                        SaveStatusOk = true;
                        ReadyToSave = false;

                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", "Device NULL or NOT Connected"));
                        state = GameState.SelectController;
                        AButtonPressed = false;
                        ReadyToSave = false;
                    }

                }
            }
            catch (Exception e)
            {
                // Any failure in the storage steps clears the pending request and sends the player
                // back to controller selection to retry.
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", "Storage: ", e.Message));
                LoadRequested = false;
                state = GameState.SelectController;
                AButtonPressed = false;
                ReadyToSave = false;
            }
            // Runs in every state, so the scene-select cursor and thumbnail sizes are already
            // right when that screen opens.
            LevelSelectCursorPosition = levelPrePosition[(int)selectedScene];
            for (int i = 0; i < 4; i++)
            {
                if (i == (int)selectedScene)
                {
                    // The selected thumbnail grows by 0.02 up to the maximum, and every other one
                    // shrinks by 0.02 toward 1, so a change of selection animates both.
                    if (levelScale[i] < levelSelectedMaxScale)
                        levelScale[i] += levelScaleInc;
                }
                else
                {
                    if (levelScale[i] > 1)
                        levelScale[i] -= levelScaleInc;
                }
            }
            LevelSelectCursorScale = levelScale[(int)selectedScene];
            // The base update runs last, after this screen's counters and state have been
            // advanced.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the screen for the current game state.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Outside gameplay the menu background and title are drawn through the menu effect.
            // Immediate sort mode makes the draws happen while the effect pass is active, so the
            // effect is applied to them.
            if (state != GameState.Playing && state != GameState.Paused && state != GameState.GameOver)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                MainMenuEffect.Begin();
                MainMenuEffect.CurrentTechnique.Passes[0].Begin();
                spriteBatch.Draw(MenuBG, Vector2.Zero, Color.White);
                //drawing the title
                if (state != GameState.HowToPlay && state != GameState.HighScore)
                {
                    // The title art is left out on the how-to and high score screens, whose own
                    // headings sit at TitleTop.
                    spriteBatch.Draw(AvaTitleTexture, AvaTitlePosition, Color.White);
                }
                MainMenuEffect.CurrentTechnique.Passes[0].End();
                MainMenuEffect.End();
                spriteBatch.End();
            }


            switch (state)
            {
                case GameState.DWLogo:
                    // Clear wipes the background drawn just above, so the logo and address fade in
                    // on black. Alpha is LOGOFADE/255, which is about 0.996 at the final value of
                    // 254.
                    ScreenManager.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    spriteBatch.Draw(DWlogoTexture, DWlogoPosition,Color.White * (LOGOFADE / 255f));
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "www.obmefen.example", wwwPosition, Color.White * (LOGOFADE / 255f));
                    spriteBatch.End();
                    break;
                // Nothing is drawn here beyond the background, whose effect intensity Update is
                // lowering.
                case GameState.MenuFadeIn:
                    
                    break;
                case GameState.SelectController:
                    spriteBatch.Begin();
                    // The prompt is drawn only until a pad claims control. It is tinted with the
                    // blinking alpha and scaled around its centre by PressAScale.
                    if (!AButtonPressed)
                        spriteBatch.Draw(PressATexture, PressAPosition, null, startColor, 0, PressAOrigin, PressAScale,SpriteEffects.None,0);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole18, "copyright 2009-2010 - obmefen games", DWLegalPos, Color.White);
                
                    spriteBatch.End();
                    break;
                case GameState.MainMenu:
                    spriteBatch.Begin();
                    
                    if (mainMenuState == MainMenuState.Main)
                    {
                        // Draw each menu entry in turn.
                        for (int i = 0; i < MenuEntries.Count; i++)
                        {
                            MenuEntry menuEntry = MenuEntries[i];

                            // An entry is highlighted only while this screen is active and the
                            // entry is the current selection.
                            bool isSelected = IsActive && (i == selectedEntry);

                            menuEntry.Draw(this, isSelected, gameTime);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < OptionsEntries.Count; i++)
                        {
                            MenuEntry menuEntry = OptionsEntries[i];

                            bool isSelected = IsActive && (i == optionsSelectedEntry);

                            menuEntry.Draw(this, isSelected, gameTime);
                        }
                        spriteBatch.Draw(BButton, AStartGamePos, startColor);
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Back", StartGamePos, startColor);
                        // Help text for the highlighted option, indexed by the same value as
                        // OptionsEntries.
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, GameProperties.OptionsMessage[optionsSelectedEntry], OptionsTextPos, Color.White);
                    }
                    spriteBatch.End();
                    break;
                case GameState.SelectScene:
                    spriteBatch.Begin();
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "Scene Select", LevelSelectPosition, startColor);
                    for (int i = 0; i < 4; i++)
                    {
                        // Each thumbnail is drawn around the shared centre origin at its own
                        // animated scale.
                        spriteBatch.Draw(levelTexture[i],levelPrePosition[i],null,Color.White,0,levelOrigin,levelScale[i],SpriteEffects.None,0);
                    }
                    // The cursor is drawn after the thumbnails, so it sits on top of the selected
                    // one at the same scale.
                    spriteBatch.Draw(LevelSelectCursor, LevelSelectCursorPosition, null, startColor, 0, levelOrigin, LevelSelectCursorScale, SpriteEffects.None, 0);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, GameProperties.SceneNames[(int)selectedScene], SceneNamePosition, startColor);
                        // A locked scene shows the demo-only message in red, and the Play prompt
                        // is drawn only when the scene is unlocked, matching the A check in
                        // HandleInput.
                        if (!SceneUnlocked[(int)selectedScene])
                        {
                            Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, GameProperties.DemoOnlyMessage, DemoWarningPosition, Color.Red);
                        }
                    if (SceneUnlocked[(int)selectedScene])
                    {
                        spriteBatch.Draw(AButton, AStartGamePos, startColor);
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Play", StartGamePos, startColor);
                    }
                        
                    spriteBatch.End();
                    break;
                case GameState.HowToPlay:
                    spriteBatch.Begin();
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "How to Play", TitleTop, startColor);
                    spriteBatch.Draw(ControlsTexure, ControlsPosition, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, GameProperties.HowToPlayString, HowToPlayPosition, Color.White);
                    spriteBatch.Draw(BButton, AStartGamePos, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Back", StartGamePos, startColor);
                    spriteBatch.End();
                    break;
                case GameState.HighScore:
                    spriteBatch.Begin();
                    // The X label names the other list, because X switches to it.
                    spriteBatch.Draw(XButton, XPauseGamePos, startColor);

                    if (scoreType == HighScoreType.Local)
                    {
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "High Scores - Local Users", TitleTop, startColor);
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "LIVE Scores", PauseGameExitPos, startColor);
                    }
                    else
                    {
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "High Scores - LIVE Users", TitleTop, startColor);
                        Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Local Scores", PauseGameExitPos, startColor);
                    }
                    highScoreView.DrawScores(spriteBatch);
                    spriteBatch.Draw(BButton, BPauseGamePos, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Back to Menu", PauseGameBackPos, startColor);
                    spriteBatch.End();
                    break;
                case GameState.Credits:
                    spriteBatch.Begin();
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "Credits", LevelSelectPosition, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Developer/Designer - Sam Rowan", AlnenixPos, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Voice Acting - Lena Marsh", KPPos, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "HighScoreComponent - Copyright 2008 Paul Ferris", JWATTPos, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Music courtesy of - Hollow Pines", GFETextPos, Color.White);
                    spriteBatch.DrawString(Fonts.Jobbernole24, "www.hollowpines.example", GFEWWWPos, Color.White);
                    spriteBatch.DrawString(Fonts.Jobbernole18, "Copyright 2008-2010 \nHollow Pines \nAll rights reserved. \nUsed by permission.", GFELegalPos, Color.White);
                    spriteBatch.Draw(GFETexture, GFETexturePos, Color.White);

                    spriteBatch.Draw(BButton, AStartGamePos, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Back", StartGamePos, startColor);
                    spriteBatch.End();
                    break;
                case GameState.Buy:
                    break;
                case GameState.Paused:
                    spriteBatch.Begin();
                    // The pause overlay reuses the controls art and how-to text, with the X and B
                    // prompts at the pause positions.
                    spriteBatch.Draw(PauseBG, PauseBGRect, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole36, "Paused", TitleTop, startColor);
                    spriteBatch.Draw(ControlsTexure, ControlsPosition, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, GameProperties.HowToPlayString, HowToPlayPosition, Color.White);
                    spriteBatch.Draw(XButton, XPauseGamePos, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Exit to Menu", PauseGameExitPos, startColor);
                    spriteBatch.Draw(BButton, BPauseGamePos, startColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Back to Game", PauseGameBackPos, startColor);
                    spriteBatch.End();
                    break;
                case GameState.Playing:
                    break;
                case GameState.GameOver:
                    // Each frame the panel covers one twentieth of the distance still left, so it
                    // slows as it nears the centre. From 400 away it moves 20, then 19, and so on,
                    // approaching the resting spot. The score label is moved first by the same
                    // delta, worked out before the panel moves. This runs in Draw, so the speed
                    // follows the draw rate.
                    if (GameOverPosition.Y < GameOverVisiblePos.Y)
                    {
                        GameOverScorePosition.Y += (GameOverVisiblePos.Y - GameOverPosition.Y) / 20;
                        GameOverPosition.Y += (GameOverVisiblePos.Y - GameOverPosition.Y) / 20;
                    }
                    spriteBatch.Begin();
                    spriteBatch.Draw(GameOverTexture, GameOverPosition, Color.White);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Jobbernole24, "Score: " + LastHighScore, GameOverScorePosition, startColor);
                    spriteBatch.End();
                    break;
               
            }
            // Runs after the state switch and in every state, including play, so the trial Buy
            // prompt and Demo label stay on top.
            spriteBatch.Begin();
            if(Guide.IsTrialMode) {
                spriteBatch.Draw(YButton, YBuyPos, Color.White);
                    spriteBatch.DrawString(Fonts.Jobbernole24, "Buy", BuyTextPos, Color.White);

                spriteBatch.DrawString(Fonts.Jobbernole36, "Demo", new Vector2(GameProperties.TitleSafeRect.Left + 20, GameProperties.TitleSafeRect.Bottom - 50), Color.White);
            }
            spriteBatch.End();
                       
        }
        #endregion

    }
}
