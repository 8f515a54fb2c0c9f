using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using XNAHighscoreComponents;

namespace firefly
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class FireflyGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        HighscoreComponent hsc;
        ScreenManager screenManager;

        public FireflyGame()
        {
            //Init our graphics
            graphics = new GraphicsDeviceManager(this);

            //Resolution Info
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            //Path our content root folder
            Content.RootDirectory = "Content";

            // Created here but added after GamerServicesComponent; components added earlier update
            // first unless UpdateOrder is changed.
            screenManager = new ScreenManager(this);
            
            //Initialize Xbox Services
            this.Components.Add(new GamerServicesComponent(this));

            //Audio Manager
            AudioManager.Initialize(
                this,
                @"Content\Audio\firefly_audio.xgs",
                @"Content\Audio\Wave Bank.xwb",
                @"Content\Audio\Sound Bank.xsb");

            // The high score component is added last, after the screen manager.
            this.Components.Add(screenManager);
            //Init Highscores
            hsc = new HighscoreComponent(this, new NetworkSessionProperties(), "Ava the Firefly");
            this.Components.Add(hsc);
        }



        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Input is ready before base.Initialize initialises the components.
            InputManager.Initialize();

            base.Initialize();
            // The first screen is added only after the components have been initialised.
            screenManager.AddScreen(new FirstLoadMenuScreen());

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Fonts.LoadContent(Content);
            base.LoadContent();
            // The player's status bar is placed from TitleSafeRect, so this must be set before any
            // level loads the player.
            GameProperties.TitleSafeRect = this.graphics.GraphicsDevice.Viewport.TitleSafeArea;
            GameHelper.SetScreenCenterPoint(this.GraphicsDevice);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // High scores update only when network scores are allowed and play is not in progress.
            if (FirstLoadMenuScreen.AllowNetworkScores)
            {
                if (FirstLoadMenuScreen.state == GameState.Playing)
                {
                    hsc.Enabled = false;
                }
                else
                    hsc.Enabled = true;
            }
            else
                hsc.Enabled = false;

            // Input is read before the components update, so screens see this update's state.
            InputManager.Update();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
