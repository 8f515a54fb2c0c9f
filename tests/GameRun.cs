using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace firefly.Tests
{
    /// <summary>
    /// Starts a new FireflyGame as Program.Main does, with the keyboard controller, and plays a
    /// script in it, one step each update. A step is a key (tapped through SDL's own keyboard
    /// events, as a person types it), a condition (waited for), or anything else (one update).
    /// </summary>
    static class GameRun
    {
        public static FireflyGame Game;
        // Kept alive: a finaliser of a game's window or device would run on the wrong thread.
        static readonly List<FireflyGame> games = new List<FireflyGame>();

        [StructLayout(LayoutKind.Explicit, Size = 56)]
        struct KeyboardEvent
        {
            [FieldOffset(0)] public uint Type;
            [FieldOffset(12)] public byte State;
            [FieldOffset(20)] public int Sym;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(ref KeyboardEvent e);

        static readonly Dictionary<Keys, int> keyCodes = new Dictionary<Keys, int> {
            { Keys.Enter, 13 }, { Keys.Escape, 27 }, { Keys.Space, 32 }, { Keys.Tab, 9 },
            { Keys.X, 'x' }, { Keys.Y, 'y' }, { Keys.Q, 'q' }, { Keys.E, 'e' }, { Keys.L, 'l' }, { Keys.R, 'r' },
            { Keys.Right, 0x4000004F }, { Keys.Left, 0x40000050 }, { Keys.Down, 0x40000051 }, { Keys.Up, 0x40000052 } };

        public static void Key(Keys key, bool down)
        {
            KeyboardEvent e = new KeyboardEvent { Type = down ? 0x300u : 0x301u, State = (byte)(down ? 1 : 0), Sym = keyCodes[key] };
            SDL_PushEvent(ref e);
        }

        // Frames drawn: a late game runs several updates in one frame, and SDL hands the keys
        // and the pad's state on once a frame.
        static int frames;

        class Probe : DrawableGameComponent
        {
            readonly IEnumerator<object> steps;
            public bool Finished;

            public Probe(Game game, IEnumerable<object> script) : base(game)
            {
                steps = Expand(script).GetEnumerator();
            }

            public override void Draw(GameTime gameTime)
            {
                frames++;
            }

            public override void Update(GameTime gameTime)
            {
                if (!steps.MoveNext())
                {
                    Finished = true;
                    Game.Exit();
                }
            }
        }

        static IEnumerable<object> Expand(IEnumerable<object> script)
        {
            foreach (object step in script)
            {
                if (step is Keys)
                {
                    Key((Keys)step, true);
                    foreach (object frame in Frames(4)) yield return frame;
                    Key((Keys)step, false);
                    foreach (object frame in Frames(4)) yield return frame;
                }
                else if (step is Func<bool>)
                {
                    for (int i = 0; !((Func<bool>)step)(); i++)
                    {
                        if (i > 1500)
                            throw new TimeoutException("a condition of the script never came true");
                        yield return null;
                    }
                }
                else
                    yield return null;
            }
        }

        /// <summary>
        /// Waits until the game has drawn the given number of frames.
        /// </summary>
        public static IEnumerable<object> Frames(int count)
        {
            int end = frames + count;
            while (frames < end)
                yield return null;
        }

        /// <summary>
        /// Plays the script in a new game; true when the script ran to its end, false when the
        /// game ended first. The storage root stays unless a new one is asked for.
        /// </summary>
        public static bool Play(IEnumerable<object> script, bool newStorage = true, Func<Game, GameComponent> addOn = null)
        {
            ResetStatics(newStorage);
            // Not disposed: MonoGame shuts its audio down for good when a game is disposed.
            Game = new FireflyGame();
            games.Add(Game);
            Game.Components.Add(new KeyboardGamePad(Game));
            if (addOn != null)
                Game.Components.Add(addOn(Game));
            Probe probe = new Probe(Game, script);
            Game.Components.Add(probe);
            Game.Run();
            return probe.Finished;
        }

        /// <summary>
        /// Waits at "Press A", claims the pad with A and waits for the main menu.
        /// </summary>
        public static IEnumerable<object> ToMainMenu()
        {
            yield return Until(() => FirstLoadMenuScreen.state == GameState.SelectController);
            yield return Keys.Enter;
            yield return Until(() => FirstLoadMenuScreen.state == GameState.MainMenu);
        }

        /// <summary>
        /// From the main menu: Play, walk right to the scene, A, and wait until the scene plays.
        /// </summary>
        public static IEnumerable<object> ToScene(int rightSteps)
        {
            yield return Keys.Enter;
            for (int i = 0; i < rightSteps; i++)
                yield return Keys.Right;
            yield return Keys.Enter;
            Xunit.Assert.Equal(GameState.Playing, FirstLoadMenuScreen.state);
        }

        public static SpriteManager Scene
        {
            get { return Field<SpriteManager>(Menu, "spriteManager"); }
        }

        public static Player Ava
        {
            get { return Field<Player>(Scene, "firefly"); }
        }

        public static Level Level
        {
            get { return Field<Level>(Scene, "level"); }
        }

        public static Microsoft.Xna.Framework.Audio.Cue Music
        {
            get
            {
                object audioManager = typeof(AudioManager).GetField("audioManager", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                return Field<Microsoft.Xna.Framework.Audio.Cue>(audioManager, "musicCue");
            }
        }

        public static Func<bool> Until(Func<bool> condition)
        {
            return condition;
        }

        /// <summary>
        /// The game keeps its state in statics, which a new game does not set back.
        /// </summary>
        static void ResetStatics(bool newStorage)
        {
            FirstLoadMenuScreen.state = GameState.DWLogo;
            FirstLoadMenuScreen.mainMenuState = MainMenuState.Main;
            FirstLoadMenuScreen.scoreType = HighScoreType.Local;
            FirstLoadMenuScreen.AllowNetworkScores = false;
            FirstLoadMenuScreen.BloomComponentAdded = false;
            FirstLoadMenuScreen.SceneUnlocked = new bool[4];
            GameProperties.AvaCommentary = true;
            GameProperties.SoundEffects = true;
            GameProperties.FireflyStyle = FireflyStyle.Butterfly;
            LevelManager.Reset();
            DroneManager.DroneList.Clear();
            BatManager.BatList.Clear();
            InputManager.controllingPlayer = PlayerIndex.One;
            Guide.IsTrialMode = true;
            SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
            if (gamer != null)
            {
                gamer.IsSignedInToLive = false;
                gamer.Privileges.AllowOnlineSessions = false;
                gamer.Privileges.AllowPurchaseContent = false;
            }
            if (newStorage)
                StorageDevice.RootPath = Path.Combine(Path.GetTempPath(), "firefly-tests", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Reads a private field of the game's objects, for what the screen shows.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static List<GameScreen> Screens
        {
            get { return Field<List<GameScreen>>(Field<ScreenManager>(Game, "screenManager"), "screens"); }
        }

        public static FirstLoadMenuScreen Menu
        {
            get { return (FirstLoadMenuScreen)Screens[0]; }
        }
    }
}
