/*
 * Title screen with a single Press Start entry. Update starts loading saved data once about 400 ms
 * have passed while the guide is hidden, and pressing Start also starts the load if it has not
 * begun. Selecting the entry opens the main menu and records which pad pressed it. Cancelling asks
 * for confirmation before exiting.
 */
using System;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Pulsar {
	class PressStartScreen : MenuScreen {
		MenuEntry pressStartMenuEntry;
		double loadDataTimer = 0;
		double loadDataTimeDelay = 400;
		bool loadStarted;

		public PressStartScreen() : base("Pulsar") {
			TransitionOnTime = TimeSpan.FromSeconds(2);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
			// Lets the title slide during transition-on.
			useTransOn = true;

			pressStartMenuEntry = new MenuEntry(string.Empty);

			SetMenuEntryText();

			pressStartMenuEntry.Selected += pressStartMenuEntrySelected;

			MenuEntries.Add(pressStartMenuEntry);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			//Delay loading data while the guide is not shown
			if (!Guide.IsVisible) {
				// Time spent with the guide open does not count toward the delay.
				loadDataTimer += gameTime.ElapsedGameTime.TotalMilliseconds;
			}

			// loadStarted makes the load start only once, whether it is triggered by this timer or
			// by a Start press.
			if (loadDataTimer >= loadDataTimeDelay && loadStarted == false) {
				Game.storage.StartLoadData();
				loadStarted = true;
			}
		}

		//Fills in the latest values for the options screen entries
		void SetMenuEntryText() {
			pressStartMenuEntry.Text = "Press Start";
		}

		void pressStartMenuEntrySelected(object sender, EventArgs e) {
			Game.PlayMenuSound1();

			if (loadStarted == false) {
				Game.storage.StartLoadData();
				loadStarted = true;
			}

			ScreenManager.AddScreen(new MainMenuScreen());

			//Determine which player pressed "Start"
			PlayerIndex playerIndex = new PlayerIndex();

			// Pads 0 to 3 are checked in order, Start before A on each. The first match wins, and
			// if no button is held the index stays at its default, player one.
			for (PlayerIndex i = (PlayerIndex)0; (int)i <= 3; i++) {
				if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed) {
					playerIndex = i;
					break;
				}
				else if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed) {
					playerIndex = i;
					break;
				}
			}

			// Options.playerID is zero-based, while Game.playerID is one-based: pad 0 becomes 1.
			Options.playerID = (int)playerIndex;

			switch ((int)playerIndex) {
				//Enforce game controls for player 1, who pressed Start to select this option
				case 0:
					Game.playerID = 1;
					break;
				case 1:
					Game.playerID = 2;
					break;
				case 2:
					Game.playerID = 3;
					break;
				case 3:
					Game.playerID = 4;
					break;
				default:
					break;
			}
		}

		protected override void OnCancel() {
			// Instead of closing this screen, cancel opens a confirmation box, and accepting it
			// exits the game.
			const string message = "Are you sure you want to exit?";

			MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);
			confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

			ScreenManager.AddScreen(confirmExitMessageBox);
		}

		/// <summary>
		/// Event handler for when the user selects ok
		/// </summary>
		void ConfirmExitMessageBoxAccepted(object sender, EventArgs e) {
			ScreenManager.Game.Exit();
		}
	}
}
