using System;
using System.Linq;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pulsar {
	class LoadingScreen : GameScreen {
		bool loadingIsSlow;
		bool otherScreensAreGone;
		GameScreen[] screensToLoad;

		LoadingScreen(ScreenManager screenManager, bool loadingIsSlow, GameScreen[] screensToLoad) {
			this.loadingIsSlow = loadingIsSlow;
			this.screensToLoad = screensToLoad;

			TransitionOnTime = TimeSpan.FromSeconds(0.7);
		}
		
		/// <summary>
		/// Every current screen is told to exit. The loading screen then waits until it is alone
		/// before it adds screensToLoad.
		/// </summary>
		public static void Load(ScreenManager screenManager, bool loadingIsSlow, params GameScreen[] screensToLoad) {
			// Tell all the current screens to transition off.
			foreach (GameScreen screen in screenManager.GetScreens()) {
				screen.ExitScreen();
			}
			// Create and activate the loading screen.
			LoadingScreen loadingScreen = new LoadingScreen(screenManager, loadingIsSlow, screensToLoad);
			screenManager.AddScreen(loadingScreen);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			// otherScreensAreGone is only set in Draw, so the swap happens on the first Update
			// after a Draw saw this as the only active screen.
			if (otherScreensAreGone) {
				ScreenManager.RemoveScreen(this);
				// Null entries are skipped. Screens are added in array order, so the last one ends
				// up on top.
				foreach (GameScreen screen in screensToLoad) {
					if (screen != null) {
						ScreenManager.AddScreen(screen);
					}
				}
				// Once the load has finished, we use ResetElapsedTime to tell
				// the game timing mechanism that we have just finished a very long frame, and that
				// it should not try to catch up.
				ScreenManager.Game.ResetElapsedTime();
			}
		}


		public override void Draw(GameTime gameTime) {
			// If we are the only active screen, that means all the previous screens
			// must have finished transitioning off. We check for this in the Draw method
			// because it is more efficient to keep polling IsExiting, rather than doing
			// it in the Update method.
			if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1) {
				otherScreensAreGone = true;
			}

			// The gameplay screen takes a while to load, so we display a loading message
			// while that is going on, but the menus load very quickly, and it would look
			// silly if we flashed this up for just a fraction of a second while returning
			// from the game to the menus. This parameter tells us how long the loading
			// is going to take, so we know whether to bother drawing the message.
			if (loadingIsSlow) {
				SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
				SpriteFont font = ScreenManager.Font;
	
				Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
				Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
	
				string message = "";
				Vector2 textSize = font.MeasureString("");
				Vector2 textPosition = (viewportSize - textSize) / 2;

				// The alpha follows TransitionAlpha, so the text fades in over the 0.7 s
				// transition.
				Color color = new Color(50, 200, 255, (int)TransitionAlpha);

				//normal Text:
				spriteBatch.Begin();
				spriteBatch.DrawString(font, message, textPosition, color);
				spriteBatch.End();
			}
		}

	}
}
