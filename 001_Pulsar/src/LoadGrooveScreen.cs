/*
 * Lets the player pick one of the current level's eight save slots and load its groove into the
 * running game. LoadContent builds the slot list and marks the slots that hold data. Update then
 * reads the pad each frame: it moves the selection, leaves on B, or, on A over a used slot,
 * applies the slot's first groove to the GameplayScreen, pushes the loading message and exits.
 * Once the screen has chosen to leave, sceneGraph is null, which stops input and list drawing
 * while the background fades out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;

namespace Pulsar
{
    /// <summary>
    /// The 8 save slots of the current level, used slots marked. A on a used slot puts its groove
    /// on the grid and shows the loading message; an empty slot loads nothing; B leaves.
    /// </summary>
    class LoadGrooveScreen : GameScreen
    {
        GameplayScreen game;
        ContentManager content;
        SceneGraph sceneGraph;
        Texture2D bkTex;
        UIOptionList loadSlotList;

        GamePadState curState;
        GamePadState preState;

        public LoadGrooveScreen(GameplayScreen thisGame)
        {
            game = thisGame;
        }

        public override void LoadContent()
        {
            sceneGraph = new SceneGraph(Game.renderer);
            // The content manager is made once, so a second LoadContent reuses it; UnloadContent
            // releases everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            bkTex = content.Load<Texture2D>("Textures/UI/UI_SaveGrooveBk");

            loadSlotList = new UIOptionList(sceneGraph, 12,
                new Vector2(396f, 231f), new Vector2(0f, 46.5f), new Vector2(-8f, -8f), 8,
                content.Load<Texture2D>("Textures/UI/UI_saveLoadEntryNormal"),
                content.Load<Texture2D>("Textures/UI/UI_saveLoadEntrySelected"),
                content.Load<Texture2D>("Textures/blank"),
                content.Load<Texture2D>("Textures/UI/UI_saveLoadEntryHiLighted"));

            // One flag per slot of Options.level, true where hasSavedData is set; Update reads
            // them back through activeEntry so that A on an empty slot does nothing.
            bool[] activeEntry = new bool[8];
            for (int i = 0; i < 8; i++)
                activeEntry[i] = Game.noteData.SceneNoteData[Options.level].SaveSlotNoteData[i].hasSavedData;
            loadSlotList.GetActiveEntryData(activeEntry);

            // A button already held when the screen opens is not a fresh press.
            curState = GamePad.GetState((PlayerIndex)Options.playerID);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for covered keeps this screen from fading to Hidden under the loading
            // message; its fade off comes from IsExiting instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (sceneGraph == null)
                return;

            preState = curState;
            curState = GamePad.GetState((PlayerIndex)Options.playerID);

            // B is tested before A, so B wins when both are down in the same frame.
            if (curState.Buttons.B == ButtonState.Pressed)
            {
                sceneGraph = null;
                ExitScreen();
                return;
            }

            if (GPad.APressed(curState, preState) && loadSlotList.activeEntry[loadSlotList.curEntryID])
            {
                game.ApplySavedGrooveData(Game.noteData.SceneNoteData[Options.level].SaveSlotNoteData[loadSlotList.curEntryID].GrooveNoteData[0]);
                ScreenManager.AddScreen(new LoadingGrooveMsgScrn());
                loadSlotList.PulseHiLiteCurEntry();
                sceneGraph = null;
                ExitScreen();
                return;
            }

            // The stick counts once as it crosses zero: pre Y 0 and cur 0.6 move up one entry, and
            // holding at 0.6 moves no further.
            if (GPad.DpadUpPressed(curState, preState) || (curState.ThumbSticks.Left.Y > 0 && preState.ThumbSticks.Left.Y <= 0))
                loadSlotList.SelectPrevious();

            if (GPad.DpadDwnPressed(curState, preState) || (curState.ThumbSticks.Left.Y < 0 && preState.ThumbSticks.Left.Y >= 0))
                loadSlotList.SelectNext();

            sceneGraph.Update(gameTime);
            loadSlotList.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The grey level follows the transition: halfway off, position 0.5 gives 255 - 127.5,
            // cast to 127.
            byte ct = TransitionAlpha;

            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(bkTex, Vector2.Zero, new Color(ct, ct, ct));
            ScreenManager.SpriteBatch.End();

            if (sceneGraph != null)
                sceneGraph.Draw();
        }
    }
}
