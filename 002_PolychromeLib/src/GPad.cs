/*
 * Detects gamepad input by comparing the current frame's GamePadState with the previous one, so
 * the caller must keep last frame's state and pass both. A "Pressed" test is true only on the
 * frame a button goes from Released to Pressed, and a "Released" test only on the reverse change.
 * Triggers are treated as pressed once their analog value rises above zero from exactly zero.
 * Thumbstick tests need only the current state and check the sign of one axis, using the value as
 * given with no threshold of their own. D-pad tests follow the same edge rule as the face buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public static class GPad
    {
        // buttons Pressed or Released

        public static bool APressed(GamePadState curState, GamePadState preState)
        {
            // Holding A for ten frames gives true on the first frame only, because from the second
            // frame on the previous state is also Pressed.
            if (curState.Buttons.A == ButtonState.Pressed) { if (preState.Buttons.A == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool AReleased(GamePadState curState, GamePadState preState)
        {
            // Fires once on the frame A is let go. This needs the previous state to show Pressed,
            // so a button that was never seen held gives false.
            if (curState.Buttons.A == ButtonState.Released) { if (preState.Buttons.A == ButtonState.Pressed) { return true; } }
            return false;
        }

        public static bool BPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.B == ButtonState.Pressed) { if (preState.Buttons.B == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool BReleased(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.B == ButtonState.Released) { if (preState.Buttons.B == ButtonState.Pressed) { return true; } }
            return false;
        }

        public static bool XPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.X == ButtonState.Pressed) { if (preState.Buttons.X == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool XReleased(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.X == ButtonState.Released) { if (preState.Buttons.X == ButtonState.Pressed) { return true; } }
            return false;
        }

        public static bool YPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.Y == ButtonState.Pressed) { if (preState.Buttons.Y == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool ShoulderRPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.RightShoulder == ButtonState.Pressed) { if (preState.Buttons.RightShoulder == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool ShoulderLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.LeftShoulder == ButtonState.Pressed) { if (preState.Buttons.LeftShoulder == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool TriggerRPressed(GamePadState curState, GamePadState preState)
        {
            // Triggers are analog values from 0 to 1, so even a slight pull counts. A trigger
            // eased from 0.8 to 0.2 and pulled again does not fire a second time, because the
            // previous reading must be exactly zero.
            if (curState.Triggers.Right > 0) { if (preState.Triggers.Right == 0) { return true; } }
            return false;
        }

        public static bool TriggerLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Triggers.Left > 0) { if (preState.Triggers.Left == 0) { return true; } }
            return false;
        }

        // thumbstick

        public static bool ThumbLUp(GamePadState curState)
        {
            // Unlike the button tests, this returns true on every frame the stick is tilted up.
            // Positive Y means up, and any value above zero counts, so a stick resting just off
            // centre can also read true.
            if (curState.ThumbSticks.Left.Y > 0) { return true; }
            return false;
        }

        public static bool ThumbLDown(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.Y < 0) { return true; }
            return false;
        }

        public static bool ThumbLRight(GamePadState curState)
        {
            // Positive X means right. The negative-side tests below mirror these, so a stick at
            // exactly zero on an axis gives false for both of its directions.
            if (curState.ThumbSticks.Left.X > 0) { return true; }
            return false;
        }

        public static bool ThumbLLeft(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.X < 0) { return true; }
            return false;
        }

        public static bool ThumbRUp(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.Y > 0) { return true; }
            return false;
        }

        public static bool ThumbRDown(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.Y < 0) { return true; }
            return false;
        }

        public static bool ThumbRRight(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.X > 0) { return true; }
            return false;
        }

        public static bool ThumbRLeft(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.X < 0) { return true; }
            return false;
        }

        // dpad

        public static bool DpadUpPressed(GamePadState curState, GamePadState preState)
        {
            // Same one-frame edge rule as the face buttons, which makes it suited to stepping
            // through menus one item per press.
            if (curState.DPad.Up == ButtonState.Pressed) { if (preState.DPad.Up == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool DpadDwnPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Down == ButtonState.Pressed) { if (preState.DPad.Down == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool DpadLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Left == ButtonState.Pressed) { if (preState.DPad.Left == ButtonState.Released) { return true; } }
            return false;
        }

        public static bool DpadRPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Right == ButtonState.Pressed) { if (preState.DPad.Right == ButtonState.Released) { return true; } }
            return false;
        }
    }
}
