/*
 * Builds the title menu and sends each entry to a screen pushed on the ScreenManager. The
 * constructor fills MenuEntries in display order. It adds the purchase entry only while
 * Guide.IsTrialMode is true, and records that in isTrial. Update watches for the trial ending and
 * then drops that entry by its fixed position. Purchase maps Game.playerID to a PlayerIndex and
 * opens the marketplace only for a signed-in gamer allowed to buy. Cancel opens a confirmation
 * box, and only accepting it exits the game.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using PolychromeLib;

namespace Pulsar
{
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Set when the purchase entry was added, so that Update removes it once after the trial
        /// ends.
        /// </summary>
        bool isTrial = false;

        public MainMenuScreen()
            : base("Pulsar")
        {
            useTransOff = true;

            MenuEntry playMenuEntry = new MenuEntry("Play");

            MenuEntry wigMenuEntry = new MenuEntry("What is Groove Builder?");

            MenuEntry controlsMenuEntry = new MenuEntry("Controls");

            MenuEntry optionsMenuEntry = new MenuEntry("Options");

            MenuEntry creditsMenuEntry = new MenuEntry("Credits");

            MenuEntry buyGameMenuEntry = new MenuEntry("Purchase Full Version");

            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Play opens the track selection screen rather than going straight to gameplay.
            playMenuEntry.Selected += TrackSelectMenuEntrySelected;

            wigMenuEntry.Selected += WhatIsEyeCandyMenuEntrySelected;

            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            buyGameMenuEntry.Selected += BuyGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            // The purchase entry lands at index 3, right after Play, Controls and Options, and
            // Update relies on that position.
            if (Guide.IsTrialMode)
            {
                MenuEntries.Add(buyGameMenuEntry);
                isTrial = true;
            }
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
            
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // If the game is bought mid-session, the list is 0 Play, 1 Controls, 2 Options, 3
            // Purchase, so removing index 3 leaves Credits and Exit at 3 and 4. Clearing isTrial
            // stops a later frame from removing Credits as well.
            if (isTrial && !Guide.IsTrialMode)
            {
                isTrial = false;
                MenuEntries.RemoveAt(3);
            }
            
        }

        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
        }


        void TrackSelectMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new TrackSelectScreen());
        }

        void WhatIsEyeCandyMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new DescriptionScreen());

        }

        void ControlsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsScreen());
        }

        void BuyGameMenuEntrySelected(object sender, EventArgs e)
        {
            PlayerIndex playerIndex = PlayerIndex.One;

            // Game.playerID values 1 to 4 pick the matching controller, and any other value keeps
            // the default PlayerIndex.One.
            switch (Game.playerID)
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


            // No signed-in gamer and a gamer without purchase rights both lead to
            // CannotPurchaseScreen instead of the marketplace.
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

        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {

            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        void CreditsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen());
        }
        

        /// <summary>
        /// Cancel does not leave at once: it pushes a confirmation box, and only that box's
        /// Accepted event exits the game.
        /// </summary>
        protected override void OnCancel()
        {
            //start up a confirmation overlay
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Exit Pulsar?");

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox);

        }

        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }

    }
}
