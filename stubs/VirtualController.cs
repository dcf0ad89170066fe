// Stand-in for the Xbox 360 controller: an SDL virtual game controller in this process, fed from the
// keyboard every frame, that MonoGame's GamePad.GetState sees as PlayerIndex.One.
// Key map (Up, Down, Space, Enter, Escape stay the game's own keyboard keys):
//   Left stick   W A S D       Right stick up/down  I K      Left trigger  Q   Left shoulder  E
//   D-pad        T F G H       A Z   B X   X C   Y V         Start P   Back Backspace
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static unsafe class VirtualController
    {
        // SDL buttons: A B X Y Back Guide Start LStick RStick LB RB DUp DDown DLeft DRight
        const string B = "ZXCV\b\0P\0\0E\0TGFH";
        static IntPtr j;
        static delegate* unmanaged<IntPtr, int, byte, int> sb;
        static delegate* unmanaged<IntPtr, int, short, int> sa;
        static delegate* unmanaged<void> u;

        // Call after SDL_Init, i.e. once the Game base constructor has run.
        public static void Open()
        {
            // the libSDL2 instance MonoGame itself loaded
            var h = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            IntPtr F(string n) => NativeLibrary.GetExport(h, "SDL_Joystick" + n);
            int i = ((delegate* unmanaged<int, int, int, int, int>)F("AttachVirtual"))(1, 6, 15, 0); // game controller, 6 axes, 15 buttons
            j = ((delegate* unmanaged<int, IntPtr>)F("Open"))(i);
            sb = (delegate* unmanaged<IntPtr, int, byte, int>)F("SetVirtualButton");
            sa = (delegate* unmanaged<IntPtr, int, short, int>)F("SetVirtualAxis");
            u = (delegate* unmanaged<void>)F("Update");
            Update();
        }

        public static void Update() => Update(Keyboard.GetState());

        public static void Update(KeyboardState k)
        {
            if (j == 0) return;
            for (int i = 0; i < 15; i++)
                sb(j, i, (byte)(B[i] > 0 && k.IsKeyDown((Keys)B[i]) ? 1 : 0));
            short A(Keys n, Keys p) => (short)(k.IsKeyDown(p) ? 32767 : k.IsKeyDown(n) ? -32768 : 0);
            // axes LX LY RX RY LT RT; stick up is negative, a trigger rests at -32768
            sa(j, 0, A(Keys.A, Keys.D));
            sa(j, 1, A(Keys.W, Keys.S));
            sa(j, 3, A(Keys.I, Keys.K));
            sa(j, 4, (short)(k.IsKeyDown(Keys.Q) ? 32767 : -32768));
            sa(j, 5, -32768);
            u(); // so GamePad.GetState shows it now, not after the next event poll
        }
    }
}
