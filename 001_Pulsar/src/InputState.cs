/*
 * Keeps a current and a previous keyboard and gamepad reading for each of four player slots.
 * Update copies each current reading into the previous one before polling, and Game.playerID
 * decides which slots get polled. Every query compares the two readings, so a press counts only on
 * the frame it first appears. Queries can look at all slots or at one PlayerIndex. The menu
 * properties join these queries into single actions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Pulsar
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of the input devices, and implements query
    /// properties for high level input actions such as "move up through the menus"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {
        /// <summary>
        /// Sizes every array and loop. Slot i matches PlayerIndex i, from 0 to 3.
        /// </summary>
        public const int MaxInputs = 4;




        /// <summary>
        /// readonly fixes only the array references. Update rewrites the elements on every frame.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;


        /// <summary>
        /// The arrays start out holding default states with nothing down. A key already held at
        /// startup therefore counts as a new press on the first frame.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];


        }


        /// <summary>
        /// True if any slot newly pressed the Up key, D-pad up or the left thumbstick pushed up.
        /// </summary>
        public bool MenuUp
        {
            get
            {
                return IsNewKeyPress(Keys.Up) ||
                       IsNewButtonPress(Buttons.DPadUp) ||
                       IsNewButtonPress(Buttons.LeftThumbstickUp);
            }
        }


        public bool MenuDown
        {
            get
            {
                return IsNewKeyPress(Keys.Down) ||
                       IsNewButtonPress(Buttons.DPadDown) ||
                       IsNewButtonPress(Buttons.LeftThumbstickDown);
            }
        }


        /// <summary>
        /// Start counts here and also in PauseGame, so one Start press can satisfy both.
        /// </summary>
        public bool MenuSelect
        {
            get
            {
                return IsNewKeyPress(Keys.Space) ||
                       IsNewKeyPress(Keys.Enter) ||
                       IsNewButtonPress(Buttons.A) ||
                       IsNewButtonPress(Buttons.Start);
            }
        }


        /// <summary>
        /// Escape, Back and B overlap with PauseGame, which also fires on Escape and Back.
        /// </summary>
        public bool MenuCancel
        {
            get
            {
                return IsNewKeyPress(Keys.Escape) ||
                       IsNewButtonPress(Buttons.B) ||
                       IsNewButtonPress(Buttons.Back);
            }
        }


        public bool PauseGame
        {
            get
            {
                return IsNewKeyPress(Keys.Escape) ||
                       IsNewButtonPress(Buttons.Back) ||
                       IsNewButtonPress(Buttons.Start);
            }
        }


        /// <summary>
        /// Must run exactly once per frame, before any query. A second call in the same frame
        /// copies current into last and wipes out the new-press edges.
        /// </summary>
        public void Update()
        {

            for (int i = 0; i < MaxInputs; i++)
            {

                // A playerID of -1 polls all four keyboards and pads. The PC keyboard is player
                // one's; the others read as empty, as XNA's absent chatpads did.
                if ( Game.playerID == -1 )
                {                

                        LastKeyboardStates[i] = CurrentKeyboardStates[i];
                        LastGamePadStates[i] = CurrentGamePadStates[i];

                        CurrentKeyboardStates[i] = i == 0 ? Keyboard.GetState() : new KeyboardState();
                        CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
    
                }
                else if ( i == (Game.playerID - 1) )
                {

                    LastKeyboardStates[i] = CurrentKeyboardStates[i];
                    LastGamePadStates[i] = CurrentGamePadStates[i];

                    CurrentKeyboardStates[i] = i == 0 ? Keyboard.GetState() : new KeyboardState();
                    CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                }
                else
                {
                    // A stopped slot keeps its last reading as both states, so a press it saw
                    // last does not count as new on every frame.
                    LastKeyboardStates[i] = CurrentKeyboardStates[i];
                    LastGamePadStates[i] = CurrentGamePadStates[i];
                }
            }

        }



        /// <summary>
        /// Returns at the first slot that reports a press. A slot that is not polled holds equal
        /// current and last states, so it can never report one.
        /// </summary>
        public bool IsNewKeyPress(Keys key)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewKeyPress(key, (PlayerIndex)i))
                    return true;
            }

            return false;
        }



        /// <summary>
        /// Requires the key down now and up last frame, so a held key is true only on its first
        /// frame. The PlayerIndex is cast straight to an array index.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex playerIndex)
        {
            return (CurrentKeyboardStates[(int)playerIndex].IsKeyDown(key) &&
                    LastKeyboardStates[(int)playerIndex].IsKeyUp(key));
        }


        /// <summary>
        /// Same edge test as the key version, checked for gamepad buttons across all four slots.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewButtonPress(button, (PlayerIndex)i))
                    return true;
            }

            return false;
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex playerIndex)
        {
            return (CurrentGamePadStates[(int)playerIndex].IsButtonDown(button) &&
                    LastGamePadStates[(int)playerIndex].IsButtonUp(button));
        }




        /// <summary>
        /// Mirrors MenuSelect for a single slot.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Space, playerIndex) ||
                   IsNewKeyPress(Keys.Enter, playerIndex) ||
                   IsNewButtonPress(Buttons.A, playerIndex) ||
                   IsNewButtonPress(Buttons.Start, playerIndex);
        }


        /// <summary>
        /// Mirrors MenuCancel for a single slot.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, playerIndex) ||
                   IsNewButtonPress(Buttons.B, playerIndex) ||
                   IsNewButtonPress(Buttons.Back, playerIndex);
        }




    }
}
