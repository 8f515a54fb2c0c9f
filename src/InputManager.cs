/*
 * Every query reads the same two saved pad states, so Update must run exactly once per update
 * before any query. Calling it twice in one update would make a held button look down in both
 * states and lose the press. Every trigger, cursor, OK or single button, comes from the one
 * IsTriggered test. Initialize and setControllingPlayer seed both states with the same reading,
 * and button queries follow controllingPlayer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
    /// <summary>
    /// Reads the controlling player's pad once per update and tells which buttons were pressed
    /// in this update, that is down now and up in the update before.
    /// </summary>
    public static class InputManager
    {
        public enum Action
        {
            CursorUp,
            CursorDown,
            Ok
        }

        public static PlayerIndex controllingPlayer = PlayerIndex.One;

        private static GamePadState currentState;
        private static GamePadState previousState;

        public static void Initialize()
        {
            // Both states start equal, so a button already down here is down in both and
            // IsTriggered stays false until it is released and pressed again.
            currentState = GamePad.GetState(controllingPlayer);
            previousState = currentState;
        }

        public static void Update()
        {
            // Shifting before reading keeps the last update's pad as previousState; reversing the
            // two lines would make both states equal, so nothing would ever trigger.
            previousState = currentState;
            currentState = GamePad.GetState(controllingPlayer);
        }

        /// <summary>
        /// The new player's buttons held at the switch do not count as pressed.
        /// </summary>
        public static void setControllingPlayer(PlayerIndex playerIndex)
        {
            controllingPlayer = playerIndex;
            Initialize();
        }

        public static bool IsActionTriggered(Action action)
        {
            switch (action)
            {
                case Action.CursorUp:
                    // D-pad or stick counts; pressing both in the same update still yields one
                    // true result, so the cursor moves once.
                    return IsTriggered(Buttons.DPadUp) || IsTriggered(Buttons.LeftThumbstickUp);
                case Action.CursorDown:
                    return IsTriggered(Buttons.DPadDown) || IsTriggered(Buttons.LeftThumbstickDown);
                // Ok and any other value fall here, so A confirms.
                default:
                    return IsTriggered(Buttons.A);
            }
        }

        private static bool IsTriggered(Buttons button)
        {
            // Example: A held down for three updates returns true in the first only, since after
            // that previousState also has it down.
            return currentState.IsButtonDown(button) && previousState.IsButtonUp(button);
        }

        public static bool IsGamePadATriggered() { return IsTriggered(Buttons.A); }
        public static bool IsGamePadBTriggered() { return IsTriggered(Buttons.B); }
        public static bool IsGamePadXTriggered() { return IsTriggered(Buttons.X); }
        public static bool IsGamePadYTriggered() { return IsTriggered(Buttons.Y); }
        public static bool IsGamePadStartTriggered() { return IsTriggered(Buttons.Start); }
        public static bool IsGamePadLeftShoulderTriggered() { return IsTriggered(Buttons.LeftShoulder); }
        public static bool IsGamePadDPadLeftTriggered() { return IsTriggered(Buttons.DPadLeft); }
        public static bool IsGamePadDPadRightTriggered() { return IsTriggered(Buttons.DPadRight); }
        public static bool IsGamePadLeftStickLeftTriggered() { return IsTriggered(Buttons.LeftThumbstickLeft); }
        public static bool IsGamePadLeftStickRightTriggered() { return IsTriggered(Buttons.LeftThumbstickRight); }
    }
}
