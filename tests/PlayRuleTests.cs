/*
 * Checks the play rules below the scenes by calling the level, collision, spawn, level-progress
 * and particle code directly, without running the game. Bat, firefly and level counts live in
 * static managers, so the tests clear their lists and call LevelManager.Reset around whatever they
 * change.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using firefly_data;
using Xunit;

namespace firefly.Tests
{
    /// <summary>
    /// The rules the play jobs rest on: the map grid, the scrolling view, the walls, the
    /// spawning of fireflies and bats, the levels and the particles.
    /// </summary>
    public class PlayRuleTests
    {
        [Fact]
        public void TheCollisionGridIsFilledRowByRowAndAnUnknownLevelIsEmpty()
        {
            // The flat data is laid out row by row, and the grid's first index is the column:
            // grid[x, y] = CollisionData[y * 4 + x]. For example, grid[2, 1] = 1 * 4 + 2 = 6.
            MapData map = new MapData { DataWidth = 4, DataHeight = 3, CollisionData = Enumerable.Range(0, 12).ToArray() };
            int[,] grid = LevelLoader.CreateCollisionDataGrid(map, 4, 3);
            Assert.Equal(3, grid[3, 0]);
            Assert.Equal(6, grid[2, 1]);
            Assert.Equal(11, grid[3, 2]);
            // A level number with no map gives an empty map whose width is 0.
            Assert.Equal(0, LevelLoader.LoadLevel(5, null).DataWidth);
        }

        [Fact]
        public void TheViewScrollsOnPastTheBoxForAWhileAndStopsAtTheLevelEdges()
        {
            Level level = new Level();
            level.SetLevelSize(160, 120);
            // A box at x 900 is past the scroll margin, so one update moves the view 8 to the
            // left.
            level.UpdateScroll(new Rectangle(900, 400, 40, 40));
            Assert.Equal(-8, level.offset.X);
            // With the box back at x 600, the view keeps scrolling by 4 for 36 more updates and
            // then stops: -8 - 144 = -152. The Y offset never moves.
            for (int i = 0; i < 40; i++)
                level.UpdateScroll(new Rectangle(600, 400, 40, 40));
            Assert.Equal(-8 - 36 * 4, level.offset.X);
            Assert.Equal(0, level.offset.Y);

            level.offset = Vector2.Zero;
            // At the top-left corner the view does not scroll past offset zero.
            level.UpdateScroll(new Rectangle(100, 100, 40, 40));
            Assert.Equal(Vector2.Zero, level.offset);

            // The lowest Y offset is -(2400 - 720) = -1680. Starting from -1676, the first update
            // reaches it and the second leaves it there.
            level.offset.Y = -1676;
            level.UpdateScroll(new Rectangle(600, 600, 40, 40));
            level.UpdateScroll(new Rectangle(600, 600, 40, 40));
            Assert.Equal(-(2400 - 720), level.offset.Y);
        }

        [Fact]
        public void WallsBlockTheirSideOnlyAndTheGridsEdgeDoesNotThrow()
        {
            Player ava = new Player();
            ava.playerPosition = new Vector2(110, 135);
            Level level = new Level();
            level.CollisionData = new int[10, 10];
            CollisionManager collision = new CollisionManager(ava);
            collision.levelRef = level;

            // With the player at (110, 135), these two walls block the top and the right, leaving
            // the bottom and left open.
            level.CollisionData[5, 4] = 1;
            level.CollisionData[6, 5] = 1;
            collision.canMove();
            Assert.True(collision.Top && collision.Right);
            Assert.False(collision.Bottom || collision.Left);
            // Moves are checked against the flags from the last canMove. A move to the blocked
            // right leaves x at 110, while moves left and down go by the full amount.
            collision.ChangeCharacterPositionX(2f);
            Assert.Equal(110, ava.playerPosition.X);
            collision.ChangeCharacterPositionX(-2f);
            Assert.Equal(108, ava.playerPosition.X, 3);
            collision.ChangeCharacterPositionY(2f);
            Assert.Equal(137, ava.playerPosition.Y, 3);
            // The flags are not recomputed between moves, so bigger steps in open directions also
            // go through.
            collision.ChangeCharacterPositionX(-4);
            collision.ChangeCharacterPositionY(4);
            Assert.Equal(104, ava.playerPosition.X, 3);
            Assert.Equal(141, ava.playerPosition.Y, 3);

            // resetDirectionValues clears the flags before the next check.
            collision.resetDirectionValues();
            level.CollisionData = new int[10, 10];
            level.CollisionData[0, 6] = 1;
            // At x 5 the cell to the left lies outside the grid. canMove neither throws there nor
            // reports a wall.
            ava.playerPosition = new Vector2(5, 135);
            collision.canMove();
            Assert.True(collision.Bottom);
            Assert.False(collision.Left);
        }

        [Fact]
        public void BatKindFollowsTheLevelAndTheQuotaFillsOneBatACall()
        {
            // The bat list and the current level are static, so the test clears the list first and
            // resets both at the end.
            BatManager.BatList.Clear();
            LevelManager.CurrentLevel = 2;
            for (int i = 0; i < 3; i++)
            {
                // Each call adds one bat until the level's quota of 2 is reached, so the third
                // call adds none.
                BatManager.MaintainBatList();
                Assert.Equal(System.Math.Min(i + 1, 2), BatManager.BatList.Count);
            }
            Assert.All(BatManager.BatList, bat => Assert.IsType<Bat>(bat));

            BatManager.BatList.Clear();
            // AddBat picks the bat kind from the current level: Neon at 3 and 12, Evil at 4 and 8.
            foreach (int level in new[] { 3, 4, 8, 12 })
            {
                LevelManager.CurrentLevel = level;
                BatManager.AddBat(new Vector2(100, -40), 0);
            }
            Assert.IsType<NeonBat>(BatManager.BatList[0]);
            Assert.IsType<EvilBat>(BatManager.BatList[1]);
            Assert.IsType<EvilBat>(BatManager.BatList[2]);
            Assert.IsType<NeonBat>(BatManager.BatList[3]);
            BatManager.BatList.Clear();
            LevelManager.Reset();
        }

        [Fact]
        public void FirefliesSpawnUpToTheQuotaAndTheScreenLimitAndLeaveAtTheNextUpdate()
        {
            LevelManager.Reset();
            DroneManager.DroneList.Clear();
            // Thirty calls are more than enough to reach the quota, which the list must not pass.
            for (int i = 0; i < 30; i++)
                DroneManager.MaintainDroneList(0);
            Assert.Equal(LevelManager.CurrentFireflies, DroneManager.DroneList.Count);

            DroneManager.DroneList.Clear();
            // When the argument is at the on-screen limit, no firefly is added.
            DroneManager.MaintainDroneList(LevelManager.MaxTotalFirefliesOnScreen);
            Assert.Empty(DroneManager.DroneList);

            DroneManager.MaintainDroneList(0);
            FireflyDrone fly = DroneManager.DroneList[0];
            // RemoveDrone keeps the drone in the list, and the next UpdateDrones takes it out.
            DroneManager.RemoveDrone(fly);
            Assert.Contains(fly, DroneManager.DroneList);
            DroneManager.UpdateDrones(new GameTime(), Vector2.Zero);
            Assert.Empty(DroneManager.DroneList);
        }

        [Fact]
        public void EachLevelAsksForMoreFirefliesAndOneBatMoreUntilReset()
        {
            // Reset gives one bat and StartFlies fireflies at level 1. Each NextLevel adds a bat
            // and raises the firefly count.
            LevelManager.Reset();
            Assert.Equal(1, LevelManager.CurrentBats);
            Assert.Equal(LevelManager.StartFlies, LevelManager.CurrentFireflies);
            LevelManager.NextLevel();
            Assert.Equal(2, LevelManager.CurrentLevel);
            Assert.Equal(2, LevelManager.CurrentBats);
            Assert.True(LevelManager.CurrentFireflies > LevelManager.StartFlies);
            LevelManager.Reset();
            Assert.Equal(1, LevelManager.CurrentLevel);
        }

        [Fact]
        public void AParticleSpeedsUpBeforeItMovesAndEndsWithItsLifetime()
        {
            Particle particle = new Particle();
            // Velocity is raised by acceleration times the step before the position moves. After a
            // step of 2, velocity is 1 + 1 * 2 = 3 and position is 3 * 2 = 6.
            particle.Initialize(Vector2.Zero, new Vector2(1, 0), new Vector2(1, 0), 10, 1, 0.5f, 0, Rectangle.Empty);
            particle.Update(2);
            Assert.Equal(new Vector2(3, 0), particle.Velocity);
            Assert.Equal(new Vector2(6, 0), particle.Position);
            Assert.Equal(1, particle.Rotation);
            Assert.True(particle.Active);
            // The further 8 bring the elapsed time to the lifetime of 10, which ends the particle.
            particle.Update(8);
            Assert.False(particle.Active);
        }
    }
}
