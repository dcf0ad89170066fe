/*
 * Turns one player's gamepad into calls on the gameplay screen, once per Update. Update saves last
 * frame's state before reading the new one, and the helper tests compare the two, so most buttons
 * fire only on the frame they change. A, B, X, Y, the left trigger, the right stick and the d-pad
 * map to note, area, volume and cell actions. In loopBuilder mode the left stick also drives the
 * cursor: one nudge, then a hold-off timed with game.timeLastFrame, then continuous movement.
 */
namespace Pulsar
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using PolychromeLib;

    public class InputHandler
    {

#region Fields
        private GameplayScreen game;
        /// <summary>
        /// Sizes both state arrays, but only the slot at playerID is ever read or written here.
        /// </summary>
        public const int MaxInputs = 4;
        public readonly GamePadState[] CurGamePadStates;
        /// <summary>
        /// Holds last frame's state for the pressed and released edge tests; it starts as the
        /// default state until the first Update copies into it.
        /// </summary>
        public readonly GamePadState[] PreGamePadStates;
        /// <summary>
        /// Static and shared by every handler. While true, the next A press clears it instead of
        /// starting notes.
        /// </summary>
        public static bool justFinishedPause = false;
        /// <summary>
        /// Copied once from Options.playerID, so a later change to that option is not seen by an
        /// existing handler.
        /// </summary>
        private int playerID;
        private Vector2 thumb;
        private double timeSinceThumbUsed = 0;
        /// <summary>
        /// Grows by game.timeLastFrame while recentNudge is set, and is reset when it passes
        /// timeSinceNudgeTimeLimit or when the stick is released.
        /// </summary>
        private double timeSinceNudge = 0;
        /// <summary>
        /// Set after a nudge. While true, the stick cannot move the cursor continuously.
        /// </summary>
        private bool recentNudge = false;
        /// <summary>
        /// Stays true from the nudge until the stick returns to zero, so holding the stick gives
        /// only one nudge.
        /// </summary>
        private bool thumbStillInUse = false;
        private double nudgeTimerTimeLimit = 150;
        private double timeSinceNudgeTimeLimit = 400;
#endregion


        public InputHandler(GameplayScreen thisGame)
        {
            game = thisGame;
            this.CurGamePadStates = new GamePadState[MaxInputs];
            this.PreGamePadStates = new GamePadState[MaxInputs];
            playerID = Options.playerID;
        }


        public void Initialize()
        {

        }


        public void Update()
        {
            // The old state must be saved before the new read. Reversing these steps would make
            // every pressed and released test compare identical states and never fire.
            PreGamePadStates[playerID] = CurGamePadStates[playerID];
            CurGamePadStates[playerID] = GamePad.GetState((PlayerIndex)playerID);

            if (Guide.IsTrialMode == true)
                CheckForPurchasingGame();

            if (Options.playMode == PlayMode.loopBuilder)
                UpdateCursorInput();

            if (APressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
            {
                // A swallowed press still lets the matching A release call StopAddingNotes.
                if (justFinishedPause == false)
                {
                    game.StartAddingNotes();
                }
                else
                    justFinishedPause = false;
            }
            if (AReleased(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                game.StopAddingNotes();

            // With no area defined, holding B clears notes until release. With an area defined,
            // one B press clears that area and the release is ignored.
            if (game.isAreaDefined == false)
            {
                if (BPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                    game.StartClearingNotes();
                if (BReleased(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                    game.StopClearingNotes();
            }
            else
            {
                if (BPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                    game.ClearArea();
            }
            // This uses an analog edge: the trigger must read exactly 0 on the previous frame and
            // above 0 now.
            if (TriggerLPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true) 
                game.ClearSection();
        
            if (XPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
            {
                // Pressing X while an area exists removes it before a new definition starts.
                if (game.isAreaDefined == true)
                    game.UnDefineArea();
                game.StartDefiningArea();
            }
            if (XReleased(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
            {
                // On X release, an unfinished definition is completed, while an area that is
                // already defined is removed instead.
                if (game.isAreaDefined == false)
                    game.FinishDefiningArea();
                else
                    game.UnDefineArea();

            }

            if (YPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true && game.isAreaDefined == true)
                game.RepeatArea();

            // This is not edge-based. The volume call repeats every frame the stick is off centre
            // and passes only the vertical axis, so horizontal deflection is ignored.
            if (CurGamePadStates[playerID].ThumbSticks.Right != Vector2.Zero)
                game.ModulateNoteVolume(CurGamePadStates[playerID].ThumbSticks.Right.Y);


            // Each d-pad press moves the selection by one call; holding the pad does not repeat
            // it.
            if (DpadUpPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                game.SelectCellUp();
            if (DpadRPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                game.SelectCellRight();
            if (DpadDwnPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                game.SelectCellDown();
            if (DpadLPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                game.SelectCellLeft();

        }


        private void CheckForPurchasingGame()
        {
            // In trial mode, with the trial timer running and no pause, an X press calls
            // PurchaseAttempt. Update then goes on and handles the same press as StartDefiningArea
            // in that frame.
            if (GameplayScreen.trialTimerActivated && GameplayScreen.paused == false)
                if (Guide.IsTrialMode == true)
                    if (XPressed(CurGamePadStates[playerID], PreGamePadStates[playerID]) == true)
                        game.PurchaseAttempt(playerID);
        }


        void ProcessLeftThumbstick()
        {
        }
        
        void ProcessRightThumbstick()
        {
        }
        

        void UpdateCursorInput()
        {
            // The stick must sit exactly at zero to count as released, so any nonzero reading
            // counts as use.
            thumb = CurGamePadStates[playerID].ThumbSticks.Left;

#region handle nudge timer
            // This runs before the stick check, so on the frame the hold-off expires the cursor
            // already moves. For example, with timeLastFrame at 16 each frame, the sum first
            // exceeds 400 on the 26th frame after the nudge (26 × 16 = 416).
            if (recentNudge)
            {
                timeSinceNudge += game.timeLastFrame;
                if (timeSinceNudge > timeSinceNudgeTimeLimit)
                {
                    recentNudge = false;
                    timeSinceNudge = 0;
                }
            }
#endregion handle nudge timer

#region handle thumbstick status
            // thumbstick released
            if (thumb == Vector2.Zero)
            {
                // Releasing the stick clears all nudge state, so the next deflection starts with a
                // fresh nudge.
                timeSinceThumbUsed += game.timeLastFrame;
                timeSinceNudge = 0;
                recentNudge = false;
                thumbStillInUse = false;
            }
            else // if thumbstick used in present frame
            {
                timeSinceThumbUsed = 0;
                if (!recentNudge)
                {
                    if (!thumbStillInUse)
                    {
                        // The first frame of a deflection sends the raw stick vector to Nudge. The
                        // hold-off that follows stops the cursor from also sliding right away.
                        game.Nudge(thumb);
                        recentNudge = true;
                        thumbStillInUse = true;
                    }
                }            
            }
#endregion handle thumbstick status

            // freeze on screen for a period of time, then move in direction of thumbstick
            if ((thumb != Vector2.Zero) && (recentNudge == false))
            {
                // Above 0.85 deflection the cursor moves at full maxSpeed per frame, otherwise at
                // a third of it. For example, with maxSpeed 9 and a stick X of 0.5, it moves 0.5 ×
                // 9 / 3 = 1.5 per frame. Y is subtracted because stick up is positive while screen
                // Y grows downward.
                if (CurGamePadStates[playerID].ThumbSticks.Left.Length() > 0.85f)
                {
                    game.cursor.pos.X = game.cursor.pos.X + thumb.X * game.cursor.maxSpeed;
                    game.cursor.pos.Y = game.cursor.pos.Y - thumb.Y * game.cursor.maxSpeed;
                }
                else
                {
                    game.cursor.pos.X = game.cursor.pos.X + thumb.X * game.cursor.maxSpeed/3;
                    game.cursor.pos.Y = game.cursor.pos.Y - thumb.Y * game.cursor.maxSpeed/3;
                }
                // The clamp is inclusive of the right and bottom edges, so pos can equal bounds.X
                // + bounds.Width.
                game.cursor.pos.X = MathHelper.Clamp(game.cursor.pos.X, game.cursor.bounds.X, game.cursor.bounds.X + game.cursor.bounds.Width);
                game.cursor.pos.Y = MathHelper.Clamp(game.cursor.pos.Y, game.cursor.bounds.Y, game.cursor.bounds.Y + game.cursor.bounds.Height);
                // While an area is being defined, Y is further capped at 575, even if the bounds
                // reach lower.
                if (game.areaDefinitionInProgress == true)
                    game.cursor.pos.Y = MathHelper.Clamp(game.cursor.pos.Y, game.cursor.bounds.Y, 568 + 7);
                // Set only on frames where the stick actually moved the cursor, not on nudge or
                // hold-off frames.
                if (thumb != Vector2.Zero)
                    game.cursorInputThisUpdate = true;
                
            }
                
        }


        void ProcessShoulderButtons()
        {
        }

#region GAMEPAD STATUS
        /// <summary>
        /// The direction tests use strict sign checks, so an axis reading exactly 0 counts as
        /// neither direction.
        /// </summary>
        bool ThumbLUp(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.Y > 0.0f)
                return true;

            return false;
        }
        bool ThumbLDown(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.Y < 0.0f)
                return true;

            return false;
        }
        bool ThumbLRight(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.X > 0.0f)
                return true;

            return false;
        }
        bool ThumbLLeft(GamePadState curState)
        {
            if (curState.ThumbSticks.Left.X < 0.0f)
                return true;

            return false;
        }

        bool ThumbRUp(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.Y > 0.0f)
                return true;

            return false;
        }
        bool ThumbRDown(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.Y < 0.0f)
                return true;

            return false;
        }
        bool ThumbRRight(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.X > 0.0f)
                return true;

            return false;
        }
        bool ThumbRLeft(GamePadState curState)
        {
            if (curState.ThumbSticks.Right.X < 0.0f)
                return true;

            return false;
        }
        /// <summary>
        /// The pressed tests are true only on the frame the button goes from released to pressed.
        /// Holding it returns false from the next frame on.
        /// </summary>
        bool DpadUpPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Up == ButtonState.Pressed)
                if (preState.DPad.Up == ButtonState.Released)
                    return true;

            return false;
        }
        bool DpadDwnPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Down == ButtonState.Pressed)
                if (preState.DPad.Down == ButtonState.Released)
                    return true;

            return false;
        }
        bool DpadLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Left == ButtonState.Pressed)
                if (preState.DPad.Left == ButtonState.Released)
                    return true;

            return false;
        }
        bool DpadRPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.DPad.Right == ButtonState.Pressed)
                if (preState.DPad.Right == ButtonState.Released)
                    return true;

            return false;
        }
        bool APressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.A == ButtonState.Pressed)
                if (preState.Buttons.A == ButtonState.Released)
                    return true;

            return false;
        }
        /// <summary>
        /// The released tests are the mirror case: true only on the frame the button goes from
        /// pressed to released.
        /// </summary>
        bool AReleased(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.A == ButtonState.Released)
                if (preState.Buttons.A == ButtonState.Pressed)
                    return true;

            return false;
        }
        bool BPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.B == ButtonState.Pressed)
                if (preState.Buttons.B == ButtonState.Released)
                    return true;

            return false;
        }
        bool BReleased(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.B == ButtonState.Released)
                if (preState.Buttons.B == ButtonState.Pressed)
                    return true;

            return false;
        }
        bool XPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.X == ButtonState.Pressed)
                if (preState.Buttons.X == ButtonState.Released)
                    return true;

            return false;
        }
        bool XReleased(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.X == ButtonState.Released)
                if (preState.Buttons.X == ButtonState.Pressed)
                    return true;

            return false;
        }
        bool YPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.Y == ButtonState.Pressed)
                if (preState.Buttons.Y == ButtonState.Released)
                    return true;

            return false;
        }
        bool ShoulderRPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.RightShoulder == ButtonState.Pressed)
                if (preState.Buttons.RightShoulder == ButtonState.Released)
                    return true;

            return false;
        }
        bool ShoulderLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.LeftShoulder == ButtonState.Pressed)
                if (preState.Buttons.LeftShoulder == ButtonState.Released)
                    return true;

            return false;
        }
        bool TriggerRPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Triggers.Right > 0.0f)
                if (preState.Triggers.Right == 0.0f)
                    return true;

            return false;
        }
        /// <summary>
        /// A trigger held partly down never returns to 0, so it cannot fire again until fully
        /// released.
        /// </summary>
        bool TriggerLPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Triggers.Left > 0.0f)
                if (preState.Triggers.Left == 0.0f)
                    return true;

            return false;
        }
#endregion
    }
 }
