/*
 * A popup menu shown over gameplay that freezes the game through the static GameplayScreen.paused
 * flag and mutes the music while it is open. Both take effect in the constructor, so building the
 * screen is enough to pause. Resume and cancel share OnCancel, which clears the flag and marks
 * InputHandler.justFinishedPause. OnCancel also restores music from Options.musicVolume unless the
 * trial timer is active. Back to main menu instead shuts audio down, clears the scene graph and
 * loads the main menu. Save, Load and Controls push their own screens, and Load is given the
 * gameplay screen it acts on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;


namespace Pulsar
{
    class PauseMenuScreen : MenuScreen
    {

        float unPausedVolume;
        GameplayScreen game;
        public PauseMenuScreen(GameplayScreen thisGame) : base("Paused")
        {
            game = thisGame;

            // Because the flag is static, setting it here pauses gameplay as soon as this screen
            // is constructed.
            GameplayScreen.paused = true;

            IsPopup = true;

            //update background music volume
            unPausedVolume = Options.musicVolume;
            // Music is muted rather than stopped, so resuming only has to set the volume again.
            Game.audioManager.SetMusicVolume(0f);


            MenuEntry buyGameMenuEntry = new MenuEntry("Purchase Full Version");

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume");
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");

            MenuEntry saveMenuEntry = new MenuEntry("Save Beat");
            MenuEntry loadMenuEntry = new MenuEntry("Load Beat");
            MenuEntry quitGameMenuEntry = new MenuEntry("Exit");
            MenuEntry backToMainMenuEntry = new MenuEntry("Back to main menu");

            resumeGameMenuEntry.Selected += ResumeGameMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;

            saveMenuEntry.Selected += SaveMenuEntrySelected;
            loadMenuEntry.Selected += LoadMenuEntrySelected;
            buyGameMenuEntry.Selected += BuyGameMenuEntrySelected;
            quitGameMenuEntry.Selected += ExitMenuEntrySelected;
            backToMainMenuEntry.Selected += BackToMainMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            
            MenuEntries.Add(saveMenuEntry);
            MenuEntries.Add(loadMenuEntry);


            MenuEntries.Add(backToMainMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        private void ControlsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen());
        }

        private void SaveMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new SaveGrooveScreen());
        }

        private void LoadMenuEntrySelected(object sender, EventArgs e)
        {
            // Load receives the running GameplayScreen, while Save is created without it.
            ScreenManager.AddScreen(new LoadGrooveScreen(game));
        }

        private void BuyGameMenuEntrySelected(object sender, EventArgs e)
        {
            PlayerIndex playerIndex = PlayerIndex.One;

            // Options.playerID values 1 to 4 pick the matching controller, and any other value
            // keeps PlayerIndex.One.
            switch (Options.playerID)
            {
                case 1:
                    playerIndex = PlayerIndex.One;
                    break;

                case 2:
                    playerIndex = PlayerIndex.Two;
                    break;

                case 3:
                    playerIndex = PlayerIndex.Three;
                    break;

                case 4:
                    playerIndex = PlayerIndex.Four;
                    break;
            }


            if (Gamer.SignedInGamers[playerIndex] != null)
            {                
                if (Gamer.SignedInGamers[playerIndex].Privileges.AllowPurchaseContent)
                {                
                    Guide.ShowMarketplace(playerIndex);
                }
                else
                {   
                    ScreenManager.AddScreen(new CannotPurchaseScreen());
                }
            }
            else
            {                
                ScreenManager.AddScreen(new CannotPurchaseScreen());
            }
        }


        void ExitMenuEntrySelected(object sender, EventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Exit Pulsar?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }

        void BackToMainMenuEntrySelected(object sender, EventArgs e)
        {
            // The flag is static, so it is cleared before leaving; otherwise it would still be set
            // when gameplay starts again.
            GameplayScreen.paused = false;
            
            // Audio and the static scene graph are torn down before loading, so the next session
            // does not start with the old sounds or scene items.
            Game.audioManager.ShutdownAudio();

            GameplayScreen.sceneGraph.ClearSceneItemList();
            LoadingScreen.Load(ScreenManager, false, new BackgroundScreen(), new MainMenuScreen());
        }

        void ResumeGameMenuEntrySelected(object sender, EventArgs e)
        {
            OnCancel();
        }


        protected override void OnCancel()
        {
            // Tells InputHandler that a pause has just ended, before the paused flag is cleared.
            InputHandler.justFinishedPause = true;

            GameplayScreen.paused = false;
            // While the trial timer is active, the music stays muted after resuming.
            if (!GameplayScreen.trialTimerActivated)
            {
                Game.audioManager.SetMusicVolume(Options.musicVolume);
            }
            base.OnCancel();
        }

        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }


        public override void Draw(GameTime gameTime)
        {
            // Darkens the gameplay behind the menu to two thirds of the transition alpha; at a
            // full 255 that is 510 / 3 = 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            base.Draw(gameTime);
        }


    }
}
