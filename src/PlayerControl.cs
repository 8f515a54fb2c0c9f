/*
 * Base input controller whose button, trigger, bumper, movement and HandleInput methods are all
 * empty virtual hooks for subclasses. It holds the speed presets, the live per-axis speeds, the
 * stick vectors, the last direction on each axis and the input flags that FireflyPlayerControl
 * reads and writes. It also holds a Player reference that must be set before a subclass handles
 * input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace firefly
{
    public class PlayerControl
    {
        /// <summary>
        /// The subclass switches FlySpeed between defaultFlySpeed and fastFlySpeed.
        /// </summary>
        public float defaultFlySpeed = 2;
        public float glowFlySpeed = 1.2f;
        public float fastFlySpeed = 2.8f;
        /// <summary>
        /// Stick deadzone: deflection of 0.1 or less on an axis counts as centred.
        /// </summary>
        public const float MOVE_BUFFERT = 0.1f;
        protected PlayerIndex controllingPlayer;
        public Vector2 Left = new Vector2();
        public Vector2 Right = new Vector2();
        public Vector2 Move = new Vector2();
        /// <summary>
        /// Last direction on each axis, kept so movement can coast after the stick returns to
        /// centre.
        /// </summary>
        public DirectionVertical Vertical = DirectionVertical.Up;
        public DirectionHorizontal Horizontal = DirectionHorizontal.Left;
        public bool GoToAva = false;

        private Player player;
        /// <summary>
        /// The constructor leaves this at 0. In FireflyPlayerControl the stick speeds are computed
        /// before the trigger check assigns it, so a full push on the first HandleInput call gives
        /// an axis speed of 0.
        /// </summary>
        private float flySpeed;
        private bool isStunned, isButtonLock;
        protected GamePadState gamePadState;
        /// <summary>
        /// Axis speeds are kept as magnitudes, and the stored direction on each axis supplies the
        /// sign when moving.
        /// </summary>
        public float FLY_SPEED_LEFT_RIGHT = 0, FLY_SPEED_UP_DOWN = 0;
        public PlayerControl()
        {
           
        }
        #region Properities
        public Player Player
        {
            get { return player; }
            set { player = value; }
        }
        public float FlySpeed
        {
            get { return flySpeed; }
            set { flySpeed = value; }
        }

        public bool IsStunned
        {
            get { return isStunned; }
            set { isStunned = value; }
        }
        public bool IsButtonLock
        {
            get { return isButtonLock; }
            set { isButtonLock = value; }
        }

        public GamePadState GamePadState
        {
            get { return gamePadState; }
            set { gamePadState = value; }
        }

        #endregion

        public virtual void AButtonPressed()
        {

        }
        public virtual void BButtonPressed()
        {

        }
        public virtual void XButtonPressed()
        {

        }
        public virtual void YButtonPressed()
        {

        }
        public virtual void UpDirPadPressed()
        {

        }
        public virtual void DownDirPadPressed()
        {

        }
        public virtual void RightDirPadPressed()
        {

        }
        public virtual void LeftDirPadPressed()
        {

        }
        public virtual void LeftTriggerPressed()
        {

        }

        public virtual void RightTriggerPressed()
        {

        }

        public virtual void LeftBumperPressed()
        {

        }

        public virtual void RightBumperPressed()
        {

        }

        public virtual void MoveRight()
        {

        }

        public virtual void MoveLeft()
        {

        }

        public virtual void MoveDown()
        {

        }

        public virtual void MoveUp()
        {

        }

        public virtual void AtRest()
        {

        }

        public virtual void HandleInput(GameTime gameTime)
        {

        }
    }
}
