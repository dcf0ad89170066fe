/*
 * Base for the game's menus: it keeps a list of entries and a selected index, moves the selection
 * on up and down input, and dispatches select and cancel. Draw lays the entries out in a diagonal
 * staircase under a centred title that can slide up during transitions. Subclasses add entries
 * through MenuEntries and hook their Selected events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pulsar {
	abstract class MenuScreen : GameScreen {
		List<MenuEntry> menuEntries = new List<MenuEntry>();
		protected int selectedEntry = 0;
		string menuTitle;
		protected bool useTransOn = false;
		protected bool useTransOff = false;

		protected IList<MenuEntry> MenuEntries {
			get { return menuEntries; }
		}

		public MenuScreen(string menuTitle) {
			this.menuTitle = menuTitle;

			TransitionOnTime = TimeSpan.FromSeconds(0.7);
			TransitionOffTime = TimeSpan.FromSeconds(0.9);
		}

		public override void HandleInput(InputState input) {
			// Selection wraps at both ends: up from 0 goes to the last entry, and down from the
			// last goes back to 0. Each move plays the menu sound.
			if (input.MenuUp) {
				selectedEntry--;
				if (selectedEntry < 0)
					selectedEntry = menuEntries.Count - 1;
				Game.PlayMenuSound1();
			}
			if (input.MenuDown) {
				selectedEntry++;
				if (selectedEntry >= menuEntries.Count)
					selectedEntry = 0;
				Game.PlayMenuSound1();
			}
			// Select takes priority over cancel when both arrive in the same frame.
			if (input.MenuSelect) {
				OnSelectEntry(selectedEntry);
				Game.PlayMenuSound1();
			}
			else if (input.MenuCancel) {
				OnCancel();
				Game.PlayMenuSound1();
			}
		}

		protected virtual void OnSelectEntry(int entryIndex) {
			menuEntries[selectedEntry].OnSelectEntry();
		}

		protected virtual void OnCancel() {
			ExitScreen();
		}

		/// <summary>
		/// Event-handler form, so that an entry's Selected event can close the screen directly.
		/// </summary>
		protected void OnCancel(object sender, EventArgs e) {
			OnCancel();
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			for (int i = 0; i < menuEntries.Count; i++) {
				// No entry is shown as selected while the screen is not active.
				bool isSelected = IsActive && (i == selectedEntry);
				menuEntries[i].Update(this, isSelected, gameTime);
			}
		}

		//Draw all menu entries on the screen
		public override void Draw(GameTime gameTime) {
			SpriteBatch spritebatch = ScreenManager.SpriteBatch;
			SpriteFont font = ScreenManager.Font;

			Vector2 position = new Vector2(400, 250);

			// Squaring eases the slide: a TransitionPosition of 0.5 moves the title up 25 of at
			// most 100 pixels.
			float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

			spritebatch.Begin();
			for (int i = 0; i < menuEntries.Count; i++) {
				MenuEntry menuEntry = menuEntries[i];

				bool isSelected = IsActive && (i == selectedEntry);

				menuEntry.Draw(this, position, isSelected, gameTime);
				// Each entry sits lower by its height plus 30 and 30 pixels further right. With
				// 40-pixel entries, the second is drawn at (430, 320).
				position.Y += (float) (menuEntry.GetHeight(this) + 30);
				position.X += 30;
			}

			Vector2 titlePosition = new Vector2(640, 120 );
			Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;

			Color menuTitleColor = new Color(255, 140, 15, (int)TransitionAlpha);
			float titlePulse = 1.25f;

			if (IsExiting) {
				titlePosition.Y -= transitionOffset * 100.0f;
			}
			else {
				if (useTransOn == true && ScreenState == ScreenState.TransitionOn) {
					titlePosition.Y -= transitionOffset * 100.0f;
				}
				
				if (useTransOff == true && ScreenState == ScreenState.TransitionOff) {
					titlePosition.Y -= transitionOffset * 100.0f;
				}
			}

            // Draw the menu title.
			spritebatch.DrawString(font, menuTitle, titlePosition, menuTitleColor, 0.0f,
				titleOrigin, titlePulse * 1.30f, SpriteEffects.None, 0);

			spritebatch.End();
		}
	}
}
