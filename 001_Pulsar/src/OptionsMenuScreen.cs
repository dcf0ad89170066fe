/*
 * Options menu with a music volume entry and a Back entry. Volume moves in 0.1 steps, from A
 * presses or from the D-pad while the volume entry is selected, and wraps between 0 and 1. Each
 * change refreshes the entry text and the audio manager, and leaving the screen starts saving
 * data.
 */
using System;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Pulsar {
	class OptionsMenuScreen : MenuScreen {
		GamePadState curState;
		GamePadState preState;
		MenuEntry musicVolumeMenuEntry;

		public OptionsMenuScreen() : base("Options") {
			musicVolumeMenuEntry = new MenuEntry("Music Volume: " + (int)(Options.musicVolume * 100));

			SetMenuEntryText();

			var back = new MenuEntry("Back");

			musicVolumeMenuEntry.Selected += MusicVolumeMenuEntrySelected;
			
			back.Selected += BackMenuEntrySelected;

			MenuEntries.Add(musicVolumeMenuEntry);
			MenuEntries.Add(back);
		}

		//Fills in the latest values for the options screen entries
		void SetMenuEntryText() {
			// Rounds to the nearest tenth before scaling, so float drift shows as whole tens:
			// 0.70000005 becomes 70.
			musicVolumeMenuEntry.Text = "Music Volume: " + (int)Math.Round(Options.musicVolume * 10.0f) * 10;
		}

		//Only the "Music Volume" option can be changed with DPad
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			// Pad states are read only while the volume entry is selected, using the pad index
			// recorded at the press-start screen.
			if (selectedEntry == 0) {
				preState = curState;
				curState = GamePad.GetState((PlayerIndex)Options.playerID);
				
				if (GPad.DpadRPressed(curState, preState)) {
					Options.musicVolume += 0.1f;

					// Wraps to 0 past the top. The 1.05 limit lets 1.0 with small float error stay
					// valid.
					if (Options.musicVolume > 1.05) {
						Options.musicVolume = 0.0f;
					}

					SetMenuEntryText();
					Game.audioManager.SetMusicVolume(Options.musicVolume);
				}
				if (GPad.DpadLPressed(curState, preState)) {
					Options.musicVolume -= 0.1f;

					if (Options.musicVolume < 0.0f) {
						// A value below -0.05 means the step started at 0, so it wraps to 1. A
						// small negative left by float drift is clamped to 0 instead.
						Options.musicVolume = Options.musicVolume < -0.05 ? 1 : 0.0f;
					}

					SetMenuEntryText();
					Game.audioManager.SetMusicVolume(Options.musicVolume);
				}
			}

			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}

		//Change "Music Volume" option by pressing "A"
		void MusicVolumeMenuEntrySelected(object sender, EventArgs e) {
			Options.musicVolume += 0.1f;

			if (Options.musicVolume > 1.05) {
				Options.musicVolume = 0.0f;
			}

			SetMenuEntryText();
			Game.audioManager.SetMusicVolume(Options.musicVolume);
		}

		void BackMenuEntrySelected(object sender, EventArgs e) {
			OnCancel();
		}

		protected override void OnCancel() {
			Game.storage.StartSaveData();
			base.OnCancel();
		}
	}
}
