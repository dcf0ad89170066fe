using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;
using System.Xml.Serialization;

namespace Pulsar
{
    #region StringPopupMsg
    // A short popup that tells the player the beat is being saved.
    class SavingGrooveMsgScrn : GameScreen
    {
        private Texture2D bkTexture;
        private string message;
        private double timer;
        /// <summary>
        /// The popup lasts about 2200 ms of game time, counting from its first Update, and then
        /// starts its 0.2 s transition off.
        /// </summary>
        private double screenDuration = 1500 + 700;

        public event EventHandler<EventArgs> Completed;

        public SavingGrooveMsgScrn()
            : base()
        {
            message = "Saving Beat...";
            // The popup draws on top of the screens beneath it rather than replacing them.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            bkTexture = content.Load<Texture2D>("Textures/UI/UI_pauseScreenBk");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            timer += gameTime.ElapsedGameTime.TotalMilliseconds;

            if (timer > screenDuration)
            {
                this.ExitScreen();
            }
        }

        /// <summary>
        /// The popup ignores all input and can only close through its timer.
        /// </summary>
        public override void HandleInput(InputState input)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            SpriteFont font = this.ScreenManager.Font;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Calculate the size of the message text
            Vector2 textSize = font.MeasureString(message);

            // Center the message text in the viewport.
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // Draw the background rectangle.
            Rectangle backgroundRectangle = new Rectangle(
            (int)textPosition.X - 32,
            (int)textPosition.Y - 16,
            (int)textSize.X + 64,
            (int)textSize.Y + 32);

            // The alpha follows the transition, so the box and the text fade in and out together.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.Draw(bkTexture, backgroundRectangle, color);

            spriteBatch.DrawString(font, message, textPosition, color);

            spriteBatch.End();
        }


    }
    #endregion

    #region Save Groove Screen
    class SaveGrooveScreen : GameScreen
    {
        ContentManager content;
        SceneGraph sceneGraph;
        Texture2D bkTex;

        GamePadState curState;
        GamePadState preState;

        bool firstUpdate = true;

        // sprite slots
        UIOptionList saveSlotList;

        bool deleteOccurred = false; // set if user deletes a save first

        public SaveGrooveScreen()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.0f);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.0f);
        }

        public override void LoadContent()
        {

            sceneGraph = new SceneGraph(Game.renderer);

            // The screen keeps its own ContentManager, so UnloadContent frees only the textures
            // this screen loaded and leaves the game's shared content alone.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            bkTex = content.Load<Texture2D>("Textures/UI/UI_SaveGrooveBk");

            Texture2D nTex = content.Load<Texture2D>("Textures/UI/UI_saveLoadEntryNormal");
            Texture2D sTex = content.Load<Texture2D>("Textures/UI/UI_saveLoadEntrySelected");
            Texture2D hTex = content.Load<Texture2D>("Textures/UI/UI_saveLoadEntryHiLighted");
            Texture2D blankTex = content.Load<Texture2D>("Textures/blank");

            this.saveSlotList = new UIOptionList(sceneGraph, 12,
                new Vector2(396f, 231f), new Vector2(0f, 46.5f), new Vector2(-8f, -8f), 
                8, nTex, sTex, blankTex, hTex);

            // query to available save slots for the current song
            bool[] activeEntry = new bool[8];
            // The slots belong to the current level, so each level has its own 8 save slots.
            int sceneID = Options.level;
            // The 8 here must match the 8 entries given to UIOptionList and the slots in
            // SaveSlotNoteData. Every slot is assigned a value, so no stale flags carry over.
            for (int i = 0; i < 8; i++)
            {
                // check for save data at this scene/slot
                if (Game.noteData.SceneNoteData[sceneID].SaveSlotNoteData[i].hasSavedData) // save slot has data
                    activeEntry[i] = true;
                else
                    activeEntry[i] = false; // no save data at this slot
            }
            saveSlotList.GetActiveEntryData(activeEntry);

        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // false is passed for coveredByOtherScreen. The screen keeps updating, and keeps
            // reading the pad, even while the overwrite prompt is shown over it; ProcessInput acts
            // on the pad only while this screen has the focus.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Process input logic
            ProcessInput();

            // Update scene graph
            if (sceneGraph != null)
                sceneGraph.Update(gameTime);

            //update the list
            saveSlotList.Update(gameTime);

        }



        // do menu handling here
        void ProcessInput()
        {
            if (!firstUpdate)
            {
                // Each pass copies the last reading into preState so that the *Pressed helpers
                // compare two consecutive polls. Without this, a held button would fire its action
                // again on every frame.
                preState = curState; // initial setup to avoid movement glitching on first update
            }
            else
            {
                // On the first pass both states are read from the pad at once. A button already
                // held when the screen opens therefore counts as held, not as a fresh press, so it
                // does not pick a slot straight away.
                preState = GamePad.GetState((PlayerIndex)Options.playerID);
                firstUpdate = false;
            }

            curState = GamePad.GetState((PlayerIndex)Options.playerID);

            // The buttons that answer the overwrite prompt are the prompt's alone.
            if (!IsActive)
                return;

            // check to exit resource modify screen
            if (BPressed(curState, preState))
            {
                // make sure any deletes that potenially occured get saved to the xml file
                if (deleteOccurred)
                    Game.storage.StartSaveData();

                // The scene graph is nulled before exiting. Update and Draw check for null, so
                // frames that run during the exit skip it. The B check takes a press edge, so a B
                // still held after it cancelled the prompt does not exit too.
                sceneGraph = null;
                ExitScreen();
            }


            // check for entry selection
            if (APressed(curState, preState))
            {
                // The selected slot is looked up in the list's own activeEntry flags, not in the
                // note data. After an X delete, ClearCurrentEntry is what makes this branch skip
                // the overwrite prompt.
                if (saveSlotList.activeEntry[saveSlotList.curEntryID]) // if there's already data there, prompt to overwrite
                {
                    // Saving is deferred to ConfirmSaveMessageBoxAccepted. If the box is declined,
                    // nothing is written and this screen stays open.
                    MessageBoxScreen confirmSaveScreen = new MessageBoxScreen("Overwrite existing save?");
                    confirmSaveScreen.Accepted += ConfirmSaveMessageBoxAccepted;
                    this.ScreenManager.AddScreen(confirmSaveScreen);
                }
                else // no save data present, just go ahead with saving
                {
                    GetGrooveDataFromGameplayScreen();
                    // The slot is marked as filled before StartSaveData. The flag is then written
                    // with the groove, and LoadContent will show the slot as used next time.
                    Game.noteData.SceneNoteData[Options.level].SaveSlotNoteData[saveSlotList.curEntryID].hasSavedData = true;
                    Game.storage.StartSaveData();

                    // show save message screen
                    this.ScreenManager.AddScreen(new SavingGrooveMsgScrn());

                    saveSlotList.PulseHiLiteCurEntry();
                    this.ExitScreen();

                }

            }

            // check for delete entry
            if (XPressed(curState, preState))
            {
                if (saveSlotList.activeEntry[saveSlotList.curEntryID])
                {
                    // Storage removes the groove, and the list entry is cleared to match. Both use
                    // the same level and slot index, so the UI and the data stay in sync.
                    Game.storage.DeleteGroove(Options.level, saveSlotList.curEntryID);
                    saveSlotList.ClearCurrentEntry();

                    deleteOccurred = true;
                }
            }


            // check for group nav up
            if (this.DpadUpPressed(curState, preState))
            {
                saveSlotList.SelectPrevious();
            }

            // check for next nav down
            if (this.DpadDwnPressed(curState, preState))
            {
                saveSlotList.SelectNext();
            }

            // The stick moves the selection only when it crosses zero, one step per flick. Holding
            // it down does not scroll. A negative Y means the stick is pushed down, so it moves to
            // the next entry.
            if (curState.ThumbSticks.Left.Y < 0 && preState.ThumbSticks.Left.Y >= 0)
            {
                saveSlotList.SelectNext();
            }
            if (curState.ThumbSticks.Left.Y > 0 && preState.ThumbSticks.Left.Y <= 0)
            {
                saveSlotList.SelectPrevious();
            }
        }

        void GetGrooveDataFromGameplayScreen()
        {
            // create new groove to save
            GrooveNoteData grooveNoteData = new GrooveNoteData();
            // Every save copies 16 sequences of 32 note energies from GameplayScreen.seqs. The
            // sizes must match the arrays inside PSeqNoteData and GrooveNoteData, or the copy
            // throws an index exception.
            for (int j = 0; j < 16; j++)
            {
                PSeqNoteData seqNoteData = new PSeqNoteData();
                for (int k=0; k<32; k++)
                {
                    seqNoteData.noteEnergyData[k] = GameplayScreen.seqs[j].pnotes[k].energy;
                }
                grooveNoteData.sequenceNoteData[j] = seqNoteData;
            }

            // put groove in 0 bank in save slot
            Game.noteData.SceneNoteData[Options.level].SaveSlotNoteData[saveSlotList.curEntryID].GrooveNoteData[0] = grooveNoteData;

        }

        void ConfirmSaveMessageBoxAccepted(object sender, EventArgs e)
        {
            GetGrooveDataFromGameplayScreen();
            Game.noteData.SceneNoteData[Options.level].SaveSlotNoteData[saveSlotList.curEntryID].hasSavedData = true;
            Game.storage.StartSaveData();

            // show save message screen
            this.ScreenManager.AddScreen(new SavingGrooveMsgScrn());

            saveSlotList.PulseHiLiteCurEntry();
            this.ExitScreen();
        }



        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;

            // TransitionAlpha is used here as a gray level. The background fades from black, not
            // through transparency.
            byte ct = TransitionAlpha;

            // Draw the background
            spriteBatch.Begin();

            spriteBatch.Draw(bkTex,
                                new Vector2(0, 0),
                                new Color(ct, ct, ct));

            spriteBatch.End();

            // Draw the scene graph
            if (sceneGraph != null)
                sceneGraph.Draw();
        }

        #region control helper functions

        /// <summary>
        /// Each helper returns true only on the frame where the button goes from released to
        /// pressed.
        /// </summary>
        bool APressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.A == ButtonState.Pressed)
                if (preState.Buttons.A == ButtonState.Released)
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
        bool XPressed(GamePadState curState, GamePadState preState)
        {
            if (curState.Buttons.X == ButtonState.Pressed)
                if (preState.Buttons.X == ButtonState.Released)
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

        // dpad only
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
        #endregion

    }
    #endregion
}
