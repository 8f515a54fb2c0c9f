/*
 * Resolves a player's contacts with the world: it tests the player's hit rectangle against the
 * shared drone and bat lists, picks up drones and applies bat damage, and checks light-source
 * rectangles to refill dash and cash in towed drones. It also moves the player through the level's
 * collision grid one small step at a time. Before each step, canMove looks up the four cells
 * around the player and sets the matching direction flag when a cell equals 1. Those flags only
 * become true there and are cleared only by resetDirectionValues, so a blocked direction stays
 * blocked until that reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace firefly
{
    public class CollisionManager
    {
        public const float FallSpeed = 0.2f;
        /// <summary>
        /// Set only in the constructor; every hit bound reads its positions, and the movement
        /// methods change its playerPosition.
        /// </summary>
        private Player playerReference;
        /// <summary>
        /// Not set by the constructor; canMove and destroyProjectile read its CollisionData grid,
        /// so it has to be assigned before either of them runs.
        /// </summary>
        public Level levelRef;

        private Rectangle hitArea;
        public float YSpeed = 0;
        public bool IsHit = false;

        public bool PunchActive = true;
        public bool KickActive = true;
        public bool PunchCanHit = true;
        public bool KickCanHit = true;

        /// <summary>
        /// Added to the player's position in every hit bound below, shifting the hit box relative
        /// to that position.
        /// </summary>
        private Vector2 hitAreaOffset;
 
        /// <summary>
        /// Set by canMove (the four straight ones only) and by the public setters, and cleared only
        /// by resetDirectionValues.
        /// </summary>
        private bool top;
        private bool bottom;
        private bool right;
        private bool left;
        private bool topLeft;
        private bool topRight;
        private bool bottomLeft;
        private bool bottomRight;

        public CollisionManager(Player p)
        {
            playerReference = p;
        }

        public Rectangle HitArea
        {
            get { return hitArea; }
            set { hitArea = value; }
        }

        public int HitAreaX
        {
            // Writes the field directly because Rectangle is a struct: setting X on the value
            // returned by HitArea would only change a copy.
            set { hitArea.X = value; }
        }

        public int HitAreaY
        {
            set { hitArea.Y = value; }
        }

        public Vector2 HitAreaOffset
        {
            get { return hitAreaOffset; }
            set { hitAreaOffset = value; }
        }

        public float LeftHit
        {
            get { return playerReference.PlayerPosition.X + hitAreaOffset.X; }
        }

        /// <summary>
        /// The right edge adds the hit-area width; with X at 100, offset X at 5 and width 30, the
        /// left and right bounds are 105 and 135. TopHit and BottomHit do the same on Y with the
        /// height.
        /// </summary>
        public float RightHit
        {
            get { return playerReference.PlayerPosition.X + hitArea.Width + hitAreaOffset.X; }
        }

        public float TopHit
        {
            get { return playerReference.PlayerPosition.Y + hitAreaOffset.Y; }
        }

        public float BottomHit
        {
            get { return playerReference.PlayerPosition.Y + hitArea.Height + hitAreaOffset.Y; }
        }


        /// <summary>
        /// Same arithmetic as the four bounds above, but from the player's screen position.
        /// </summary>
        public float ScreenLeftHit
        {
            get { return playerReference.ScreenPosition.X + hitAreaOffset.X; }
        }

        public float ScreenRightHit
        {
            get { return playerReference.ScreenPosition.X + hitArea.Width + hitAreaOffset.X; }
        }

        public float ScreenTopHit
        {
            get { return playerReference.ScreenPosition.Y + hitAreaOffset.Y; }
        }

        public float ScreenBottomHit
        {
            get { return playerReference.ScreenPosition.Y + hitArea.Height + hitAreaOffset.Y; }
        }

        /// <summary>
        /// For each drone whose hit rectangle overlaps the player's, this plays the pickup sound
        /// and counts the drone under its colour index in InTow. It then marks the drone as not
        /// free, adds it to the player's drones and removes it from the manager.
        /// </summary>
        public void IsCollidingWithDrones()
        {
            for (int i = 0; i < DroneManager.DroneList.Count; i++)
            {
                if (DroneManager.DroneList[i].HitRectangle.Intersects(playerReference.HitRectangle))
                {
                    AudioManager.PlaySoundEffect(SoundEffectType.GetDrone);
                    playerReference.Stats.InTow[DroneManager.DroneList[i].DrawColorIndex]++; // add drone to stats
                    DroneManager.DroneList[i].droneFree = false;
                    playerReference.Drones.Add(DroneManager.DroneList[i]);
                    DroneManager.RemoveDrone(DroneManager.DroneList[i]);
                }
            }
        }

        public void IsCollidingWithBats()
        {
            for (int i = 0; i < BatManager.BatList.Count; i++)
            {
                // canHit is cleared after the first overlap, so a bat damages the player once and
                // stays harmless here until something sets canHit again.
                if (BatManager.BatList[i].canHit && BatManager.BatList[i].HitRectangle.Intersects(playerReference.HitRectangle))
                {
                    BatManager.BatList[i].canHit = false;
                    playerReference.wasHit = true;
                    // LastColorIndex takes the current colour index before Vita drops by 100 for
                    // this hit.
                    playerReference.LastColorIndex = playerReference.DrawColorIndex;
                    playerReference.Vita -= 100f;
                }
            }
        }

        public bool IsFireflyInLight(Vector2 playerPosition, Rectangle lightSourceRect)
        {
            // Only the position's truncated point is tested, not the hit box; a hit also refills
            // Dash to MaxDash as a side effect.
            if (lightSourceRect.Contains((int)playerPosition.X, (int)playerPosition.Y))
            {
                playerReference.Dash = playerReference.MaxDash;
                return true;
            }
            return false;
        }

        public bool IsFireflyDroneInLight(List<FireflyDrone> DronesToTest, Rectangle lightSourceRect)
        {
            bool IsInLight = false;
            for (int i = 0; i < DronesToTest.Count; i++)
            {
                if (lightSourceRect.Contains((int)DronesToTest[i].dronePosition.X, (int)DronesToTest[i].dronePosition.Y))
                {
                    // Each drone in the light adds scoreIncrement times its colour index plus one;
                    // if scoreIncrement were 10, a drone with index 2 adds 30. The drone leaves
                    // the InTow count and is queued in DronesToCashIn rather than removed here.
                    playerReference.Stats.Score  += GameProperties.scoreIncrement*(DronesToTest[i].DrawColorIndex+1);
                    playerReference.Stats.InTow[DronesToTest[i].DrawColorIndex]--;// score stats
                    DroneManager.DronesToCashIn.Add(DronesToTest[i]);
                    IsInLight = true;
                }

            }
            // The cash-in sound plays once per call, however many drones were in the light.
            if (IsInLight) AudioManager.PlaySoundEffect(SoundEffectType.CashInDrone);
            return IsInLight;
        }

        public void canMove()
        {
            // Converts the position to 20-pixel cells, shifting Y up by 25 first: a position of
            // (130, 245) gives cell (6, 11), so the cells checked are (6, 10) above, (6, 12)
            // below, (7, 11) right and (5, 11) left.
            int x = (int)playerReference.playerPosition.X / 20;
            int y = (int)(playerReference.playerPosition.Y - 25) / 20;
            // An index outside the grid throws; the exception is written to the console, flags
            // already set stay set, and the remaining checks are skipped.
            try
            {
                if (levelRef.CollisionData[x, y - 1] == 1)
                    top = true;
                if (levelRef.CollisionData[x, y + 1] == 1)
                {
                    bottom = true;
                }
                if (levelRef.CollisionData[x + 1, y] == 1)
                    right = true;
                if (levelRef.CollisionData[x - 1, y] == 1)
                    left = true;
            }

            catch (Exception e)
            {
                Console.Write("in canMove()" + e.StackTrace);
            }
        }

        public bool destroyProjectile(Vector2 currentTile)
        {
            int x = (int)currentTile.X;
            int y = (int)currentTile.Y;
            // Coordinates outside 1 to length minus 2 are snapped to 1 on that axis, which keeps
            // all four neighbour lookups inside the grid; with a width of 50, x = 60 becomes 1.
            if (x < 1 || x > levelRef.CollisionData.GetLength(0) - 2)
                x = 1;
            if (y < 1 || y > levelRef.CollisionData.GetLength(1) - 2)
                y = 1;
            try
            {
                if (levelRef.CollisionData[x, y - 1] == 1)
                {
                    return true;
                }
                if (levelRef.CollisionData[x, y + 1] == 1)
                    return true;
                if (levelRef.CollisionData[x + 1, y] == 1)
                    return true;
                if (levelRef.CollisionData[x - 1, y] == 1)
                    return true;

                return false;
            }
            catch (Exception e)
            {
                Console.Write("in destroyProjectile()" + e.StackTrace);
                // Any exception is logged and counted as a collision.
                return true;
            }
        }

        public void ChangeCharacterPositionX(int xChange)
        {
            // Moves one pixel per step and calls canMove before each step. Once right is set, no
            // further steps move the player, because the flag is not cleared inside the loop. An
            // xChange of 0 takes the else branch, whose loop runs no steps.
            if (xChange > 0)
            {
                for (int j = 0; j < xChange; j++)
                {
                    canMove();
                    if (!right)
                    {
                        playerReference.playerPosition.X += 1;
                    }
                }
            }
            else
            {
                for (int j = 0; j > xChange; j--)
                {
                    canMove();
                    if (!left)
                    {
                        playerReference.playerPosition.X -= 1;
                    }
                }
            }
        }

        public void ChangeCharacterPositionY(int yChange)
        {
            canMove();
            if (yChange > 0)
            {
                for (int j = 0; j < yChange; j++)
                {
                    canMove();
                    if (!bottom)
                    {
                        playerReference.playerPosition.Y += 1;
                    }
                }
            }
            else
            {
                for (int j = 0; j > yChange; j--)
                {
                    canMove();
                    if (!top)
                    {
                        playerReference.playerPosition.Y -= 1;
                    }
                }
            }
        }

        public void ChangeCharacterPositionX(float xChange)
        {
            if (xChange > 0)
            {
                // Steps are 0.4 pixels, and the loop runs while the running total is below
                // xChange. An xChange of 1.0 therefore runs three steps (at 0, 0.4 and 0.8) and
                // moves 1.2 when nothing blocks.
                for (float j = 0; j < xChange; j += 0.4f)
                {
                    canMove();
                    if (!right)
                    {
                        playerReference.playerPosition.X += 0.4f;
                    }
                }
            }
            else
            {
                for (float j = 0; j > xChange; j -= 0.4f)
                {
                    canMove();
                    if (!left)
                    {
                        playerReference.playerPosition.X -= 0.4f;
                    }
                }
            }
        }

        public void ChangeCharacterPositionY(float yChange)
        {
            // Same stepping as the float X version, checking bottom when moving down and top when
            // moving up.
            canMove();
            if (yChange > 0)
            {
                for (float j = 0; j < yChange; j += 0.4f)
                {
                    canMove();
                    if (!bottom)
                    {
                        playerReference.playerPosition.Y += 0.4f;
                    }
                }
            }
            else
            {
                for (float j = 0; j > yChange; j -= 0.4f)
                {
                    canMove();
                    if (!top)
                    {
                        playerReference.playerPosition.Y -= 0.4f;
                    }
                }
            }
        }

        public bool Top
        {
            get { return top; }
            set { top = value; }
        }

        public bool Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        public bool Right
        {
            get { return right; }
            set { right = value; }
        }

        public bool Left
        {
            get { return left; }
            set { left = value; }
        }

        public bool TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }

        public bool TopRight
        {
            get { return topRight; }
            set { topRight = value; }
        }

        public bool BottomLeft
        {
            get { return bottomLeft; }
            set { bottomLeft = value; }
        }

        public bool BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }

        /// <summary>
        /// Clears all eight flags; this is the only place canMove's blocks are lifted, and the next
        /// canMove rebuilds them from the current cell.
        /// </summary>
        public void resetDirectionValues()
        {
            top = false;
            bottom = false;
            right = false;
            left = false;
            topLeft = false;
            topRight = false;
            bottomLeft = false;
            bottomRight = false;
        }

        public void UpdatePhysics()
        {

        }
    }
}
