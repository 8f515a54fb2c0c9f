/*
 * Base class holding the player's shared state. This covers the sprite, world and screen
 * positions, draw rectangle, rotation, scale, stats, and references to the control, status bar,
 * drones, projectile manager and collision manager. It also holds the Vita, Glow and Dash pools
 * with their maxima, and the glow tuning values. LoadContent, UpdatePlayer and DrawPlayer are
 * empty virtual hooks for subclasses. The constructor only sets the state to Alive, so every
 * reference field starts null until assigned.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using firefly_data;

namespace firefly
{
    public class Player
    {
        public Texture2D Fly;
        public PlayerStats Stats = new PlayerStats();

        #region Properties
        private ActiveState activeState;
        public ActiveState ActiveState {
            get { return activeState; }
            set { activeState = value; }
        }

        // the position of the sprite in 2D space.
        public Vector2 playerPosition;
        public Vector2 ScreenPosition;
        public Vector2 ShadowPosition;
        public Vector2 Origin;
        public Vector2 PlayerPosition {
            get { return playerPosition; }
            set { playerPosition = value; }
        }

        public Rectangle HitRectangle;
        protected Rectangle displayRect;
        public Rectangle DisplayRect {
            get { return displayRect; }
            set { displayRect = value; }
        }

        protected float rotation;
        public float Rotation {
            get { return rotation; }
            set { rotation = value; }
        }

        protected float scale;
        public float Scale {
            get { return scale; }
            set { scale = value; }
        }

        private int maxHealth;
        public int MaxHealth {
            get { return maxHealth; }
            set { maxHealth = value; }
        }
        private int maxMana;
        public int MaxMana {
            get { return maxMana; }
            set { maxMana = value; }
        }

        private PlayerControl playerControl;
        public PlayerControl PlayerControl {
            get { return playerControl; }
            set { playerControl = value; }
        }

        private PlayerStatusBar playerStatus;
        public PlayerStatusBar PlayerStatus {
            get { return playerStatus; }
            set { playerStatus = value; }
        }

        private List<FireflyDrone> drones;
        public List<FireflyDrone> Drones {
            get { return drones; }
            set { drones = value; }
        }

        private ProjectileManager projectileManager;
        public ProjectileManager ProjectileManager {
            get { return projectileManager; }
            set { projectileManager = value; }
        }
        #endregion
        /// <summary>
        /// Toggled by the A button in FireflyPlayerControl.
        /// </summary>
        public bool autoRally = false;
        public MoveState currentMoveState;
        public float currentFrameCount;
        /// <summary>
        /// FireflyPlayerControl checks this manager's side flags and moves the character through
        /// it, so it must be set before movement input is handled.
        /// </summary>
        public CollisionManager collisionManager;
        /// <summary>
        /// The control raises and lowers intensity in 0.02 steps between the minimum and maximum;
        /// it starts at the minimum.
        /// </summary>
        public float MaxGlowIntensity = 1.2f;
        public float MinGlowIntensity = 0.6f;
        public float GlowIntensity = .6f;
        public float MinGlowScale = 1;
        public float MaxGlowScale = 1.3f;
        public float GlowScale = 1;
        public float HitDelay = 0;
        public float HitDelayMax = 40;
        public bool wasHit = false;
        public bool IsGlowing = false;
        /// <summary>
        /// Cycled through 0–6 by the right bumper.
        /// </summary>
        public int DrawColorIndex = 0;
        public int LastColorIndex = 0;
        public float Vita = 400;
        public float MaxVita = 400;
        /// <summary>
        /// The left trigger takes 2 Glow per input call, and the right trigger takes 1 Dash per
        /// call.
        /// </summary>
        public float Glow = 300;
        public float MaxGlow = 300;
        public float Dash = 900;
        public float MaxDash = 900;

        public Player()
        {
            activeState = ActiveState.Alive;
        }

        public virtual void LoadContent(ContentManager c)
        {

        }

        public virtual void UpdatePlayer(GameTime gameTime, Vector2 offset)
        {

        }

        public virtual void DrawPlayer(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset)
        {

        }
    }
}
