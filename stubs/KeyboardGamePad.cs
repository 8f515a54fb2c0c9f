// Stand-in for the Xbox 360 controller, a device this machine lacks: an SDL virtual game
// controller that the keyboard drives. MonoGame's own GamePad reads it like a real pad.
// Keys: arrows = left stick, Enter = A, Escape = B, X = X, Y = Y, Space = Start, Tab = Back,
// Q = left trigger, E = right trigger, L = left shoulder, R = right shoulder.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace firefly
{
    public class KeyboardGamePad : GameComponent
    {
        const string SdlLibrary = "libSDL2-2.0.so.0";
        const int GameControllerType = 1;
        const int AxisCount = 6, ButtonCount = 15;
        const int LeftX = 0, LeftY = 1, LeftTrigger = 4, RightTrigger = 5;

        [DllImport(SdlLibrary)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SdlLibrary)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SdlLibrary)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SdlLibrary)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // SDL game controller button numbers, in SDL's order.
        static readonly Keys[] buttonKeys = {
            Keys.Enter, Keys.Escape, Keys.X, Keys.Y, Keys.Tab, Keys.None, Keys.Space,
            Keys.None, Keys.None, Keys.L, Keys.R };

        // One pad for the whole run, however many games are made.
        static IntPtr joystick;

        public KeyboardGamePad(Game game)
            : base(game)
        {
            if (joystick == IntPtr.Zero)
                joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(GameControllerType, AxisCount, ButtonCount, 0));
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            SDL_JoystickSetVirtualAxis(joystick, LeftX, Axis(keys, Keys.Left, Keys.Right));
            SDL_JoystickSetVirtualAxis(joystick, LeftY, Axis(keys, Keys.Up, Keys.Down));
            // A trigger rests at the low end of its axis.
            SDL_JoystickSetVirtualAxis(joystick, LeftTrigger, keys.IsKeyDown(Keys.Q) ? short.MaxValue : short.MinValue);
            SDL_JoystickSetVirtualAxis(joystick, RightTrigger, keys.IsKeyDown(Keys.E) ? short.MaxValue : short.MinValue);
            for (int button = 0; button < buttonKeys.Length; button++)
                SDL_JoystickSetVirtualButton(joystick, button, (byte)(buttonKeys[button] != Keys.None && keys.IsKeyDown(buttonKeys[button]) ? 1 : 0));
            base.Update(gameTime);
        }

        static short Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            if (keys.IsKeyDown(negative))
                return short.MinValue;
            return keys.IsKeyDown(positive) ? short.MaxValue : (short)0;
        }
    }
}
