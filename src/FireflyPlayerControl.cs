/*
 * Turns gamepad input, plus some keyboard keys, into player actions; HandleInput is called once
 * per frame. While the player is alive it reads the left stick. Each axis gets a speed that snaps
 * to full or 80% and otherwise decays, and that speed feeds both a Move vector and position
 * changes through the collision manager. Position changes are blocked on any side the manager
 * flags. It also reads the D-pad and the X, Y, A and B buttons. Bumpers and triggers are read in
 * every state: the right bumper cycles the colour index, the left trigger spends Glow to raise
 * glow intensity, and the right trigger spends Dash to fly faster. Player must be set first,
 * because HandleInput reads it immediately.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
    class FireflyPlayerControl : PlayerControl
    {
        /// <summary>
        /// Cooldown counted in HandleInput calls rather than time. It is reduced by one at the
        /// start of each call.
        /// </summary>
        int colorChangeDelay = 0;
        public FireflyPlayerControl(PlayerIndex controllingPlayer)
            : base()
        {
            this.controllingPlayer = controllingPlayer;
        }

        public override void HandleInput(GameTime gameTime)
        {
            if (colorChangeDelay > 0)
                colorChangeDelay--;
            GamePadState currentState = GamePad.GetState(controllingPlayer);
            Left = currentState.ThumbSticks.Left;
            Right = currentState.ThumbSticks.Right;
            // Movement and face buttons are handled only while the player is alive.
            if (Player.ActiveState == ActiveState.Alive)
            {
                gamePadState = currentState;
                // Deflection beyond 0.65 gives full FlySpeed, and above the 0.1 deadzone gives
                // 80%. Otherwise the axis speed decays by 0.02 per call. With FlySpeed 2, a half
                // push gives 1.6, and releasing from 2 coasts to zero in about 100 calls.
                if (Math.Abs(currentState.ThumbSticks.Left.X) > .65)
                {
                    FLY_SPEED_LEFT_RIGHT = FlySpeed;
                }
                else if (Math.Abs(gamePadState.ThumbSticks.Left.X) > MOVE_BUFFERT)
                {
                    FLY_SPEED_LEFT_RIGHT = FlySpeed * .8f;
                }
                else if (FLY_SPEED_LEFT_RIGHT > 0)
                {
                    if (FLY_SPEED_LEFT_RIGHT > 0)
                        FLY_SPEED_LEFT_RIGHT -= 0.02f;
                }

                if (Math.Abs(currentState.ThumbSticks.Left.Y) > .65)
                {
                    FLY_SPEED_UP_DOWN = FlySpeed;
                }
                else if (Math.Abs(gamePadState.ThumbSticks.Left.Y) > MOVE_BUFFERT)
                {
                    FLY_SPEED_UP_DOWN = FlySpeed * .8f;
                }
                else if (FLY_SPEED_UP_DOWN > 0)
                {
                    if (FLY_SPEED_UP_DOWN > 0)
                        FLY_SPEED_UP_DOWN -= 0.02f;
                }
                // Y is negated because the stick reports up as positive while screen Y grows
                // downward.
                Move.X = FLY_SPEED_LEFT_RIGHT * Left.X;
                Move.Y = -FLY_SPEED_UP_DOWN * Left.Y;
                // Beyond the deadzone this records the direction and moves by the axis speed.
                // Inside the deadzone it keeps moving in the last recorded direction while the
                // decaying speed stays positive, which makes the firefly coast.
                if (currentState.ThumbSticks.Left.X > MOVE_BUFFERT)
                {
                    
                    Horizontal = DirectionHorizontal.Right;
                    MoveRight();
                }
                else if (currentState.ThumbSticks.Left.X < -MOVE_BUFFERT)
                {
                    Horizontal = DirectionHorizontal.Left;
                    MoveLeft();
                }
                else
                {
                    if (FLY_SPEED_LEFT_RIGHT > 0 && Horizontal == DirectionHorizontal.Right)
                        MoveRight();
                    else if (FLY_SPEED_LEFT_RIGHT > 0 && Horizontal == DirectionHorizontal.Left)
                        MoveLeft();
                }
                if (currentState.ThumbSticks.Left.Y > MOVE_BUFFERT)
                {
                    Vertical = DirectionVertical.Up;
                    MoveUp();
                }
                else if (currentState.ThumbSticks.Left.Y < -MOVE_BUFFERT)
                {
                    Vertical = DirectionVertical.Down;
                    MoveDown();
                }
                else
                {
                    if (FLY_SPEED_UP_DOWN > 0 && Vertical == DirectionVertical.Down)
                        MoveDown();
                    else if (FLY_SPEED_UP_DOWN > 0 && Vertical == DirectionVertical.Up)
                        MoveUp();
                }
                // Only one D-pad direction or arrow key is handled per call, checked in the order
                // left, right, up, down.
                if (currentState.DPad.Left == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Left))
                {
                    LeftDirPadPressed();
                }
                else if (currentState.DPad.Right == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Right))
                {
                    RightDirPadPressed();
                }
                else if (currentState.DPad.Up == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Up))
                {
                    UpDirPadPressed();
                }
                else if (currentState.DPad.Down == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Down))
                {
                    DownDirPadPressed();
                }
                // Recomputed every call, so it is true only while X or the X key is held.
                if (currentState.Buttons.X == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.X))
                {
                    GoToAva = true;
                }
                else
                    GoToAva = false;
                if (currentState.Buttons.Y == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Y))
                {
                    YButtonPressed();
                }
                // A goes through InputManager rather than the raw state. It is checked first, so
                // when it fires B is not examined in that call and IsButtonLock keeps its previous
                // value.
                if (InputManager.IsGamePadATriggered())
                {
                    AButtonPressed();
                }
                else if (currentState.Buttons.B == ButtonState.Pressed)
                {
                    BButtonPressed();
                    // The lock is true while B is held and is cleared on any call where neither A
                    // fires nor B is held.
                    IsButtonLock = true;
                }
                else
                {
                    IsButtonLock = false;
                }
            }
            // Shoulders and triggers sit outside the alive check, so they respond in any state.
            if (currentState.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.L))
            {
                LeftBumperPressed();
            }
            if (currentState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                RightBumperPressed();
            }
            // Past half travel, the trigger spends Glow while more than 1 remains. Otherwise, and
            // whenever the trigger is released, intensity falls 0.02 per call down to the minimum.
            if (currentState.Triggers.Left > .5)
            {
                if (Player.Glow > 1)
                {
                    LeftTriggerPressed();
                }
                else
                {
                    if (Player.GlowIntensity > Player.MinGlowIntensity)
                        Player.GlowIntensity -= 0.02f;
                }
            }
            else 
            {
                if (Player.GlowIntensity > Player.MinGlowIntensity)
                    Player.GlowIntensity -= 0.02f;

            }
            // Past half travel with Dash above 1, the fast speed is used. Otherwise the speed
            // returns to default. The new FlySpeed only reaches the axis speeds on the next call's
            // stick check.
            if (currentState.Triggers.Right > .5)
            {
                if (Player.Dash > 1)
                {
                    RightTriggerPressed();

                }
                else
                {
                    FlySpeed = defaultFlySpeed;

                }
            }
            else
            {
                FlySpeed = defaultFlySpeed;

            }
        }

        /// <summary>
        /// Flips autoRally each time A registers.
        /// </summary>
        public override void AButtonPressed()
        {
            if (Player.autoRally)
                Player.autoRally = false;
            else
                Player.autoRally = true;
        }

        public override void BButtonPressed()
        {
        }

        public override void XButtonPressed()
        {
        }

        public override void YButtonPressed()
        {
        }

        public override void UpDirPadPressed()
        {

        }

        public override void DownDirPadPressed()
        {

        }

        public override void RightDirPadPressed()
        {

        }

        public override void LeftDirPadPressed()
        {
        }
        /// <summary>
        /// Takes 2 Glow per call, so a full 300 lasts about 150 calls. Intensity rises 0.02 per
        /// call, going from 0.6 to 1.2 in about 30 calls.
        /// </summary>
        public override void LeftTriggerPressed()
        {
            Player.Glow -= 2;
            if (Player.GlowIntensity < Player.MaxGlowIntensity)
                Player.GlowIntensity += 0.02f;
        }
        /// <summary>
        /// Takes one Dash per call while held.
        /// </summary>
        public override void RightTriggerPressed()
        {
            FlySpeed = fastFlySpeed;
            Player.Dash--;
        }

        public override void LeftBumperPressed()
        {
        }
        /// <summary>
        /// The 15-call cooldown keeps a held bumper from cycling every frame. The index runs
        /// through 0–6 and then wraps to 0, the same range drones use.
        /// </summary>
        public override void RightBumperPressed()
        {
            if (colorChangeDelay == 0)
            {
                colorChangeDelay = 15;
                Player.DrawColorIndex++;
                if (Player.DrawColorIndex > 6)
                    Player.DrawColorIndex = 0;
            }
        }


        /// <summary>
        /// Each move happens only when the collision manager reports no contact on that side, and
        /// it shifts the character by the current axis speed.
        /// </summary>
        public override void MoveRight()
        {
            if(!Player.collisionManager.Right)
            Player.collisionManager.ChangeCharacterPositionX(FLY_SPEED_LEFT_RIGHT);
        }

        public override void MoveLeft()
        {
            if (!Player.collisionManager.Left)
            Player.collisionManager.ChangeCharacterPositionX(-FLY_SPEED_LEFT_RIGHT);
        }

        public override void MoveDown()
        {
            if(!Player.collisionManager.Bottom)
            Player.collisionManager.ChangeCharacterPositionY(FLY_SPEED_UP_DOWN);
        }

        public override void MoveUp()
        {
            if(!Player.collisionManager.Top)
            Player.collisionManager.ChangeCharacterPositionY(-FLY_SPEED_UP_DOWN);
        }

        public override void AtRest()
        {

        }
    }
}
