using System;
using Microsoft.Xna.Framework;
using firefly;

namespace firefly.Tests
{
    /// <summary>
    /// Starts a new FireflyGame as Program.Main does and calls a check after every update until it
    /// answers true or the update limit runs out.
    /// </summary>
    static class GameRun
    {
        class Probe : GameComponent
        {
            readonly Func<int, bool> check;
            readonly int maxUpdates;
            int updates;
            public bool Done;

            public Probe(Game game, Func<int, bool> check, int maxUpdates) : base(game)
            {
                this.check = check;
                this.maxUpdates = maxUpdates;
                UpdateOrder = int.MaxValue;
            }

            public override void Update(GameTime gameTime)
            {
                updates++;
                Done = check(updates);
                if (Done || updates >= maxUpdates)
                    Game.Exit();
            }
        }

        public static bool Until(Func<int, bool> check, int maxUpdates)
        {
            // Not disposed: MonoGame shuts its audio down for good when a game is disposed.
            FireflyGame game = new FireflyGame();
            Probe probe = new Probe(game, check, maxUpdates);
            game.Components.Add(probe);
            game.Run();
            return probe.Done;
        }
    }
}
