using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Pulsar {
	/// <summary>
	/// screen for background image
	/// </summary>
	class BackgroundScreen : GameScreen {
		ContentManager content;
		Texture2D backgroundTexture;

		public BackgroundScreen() {
			TransitionOnTime = TimeSpan.FromSeconds(2.0);
			TransitionOffTime = TimeSpan.FromSeconds(1.5);
		}

		public override void LoadContent() {
			if (content == null) {
				content = new ContentManager(ScreenManager.Game.Services, "Content");
			}
			backgroundTexture = content.Load<Texture2D>("Textures/splash");
		}

		public override void UnloadContent() {
			// UnloadContent needs LoadContent to have run first, because content is only created
			// there.
			content.Unload();
		}

		/// <summary>
		/// Passing false for coveredByOtherScreen keeps this background fully shown, without
		/// transitioning off, while other screens are stacked on top of it.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			//This is if background should fading in during the transition
			base.Update(gameTime, otherScreenHasFocus, false);
		}

		public override void Draw(GameTime gameTime) {
			// Get the drawing utility objects.
			SpriteBatch spritebatch = ScreenManager.SpriteBatch;
			Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
			Rectangle drawRectangle = new Rectangle(0, 0, viewport.Width, viewport.Height);

			//The alpha level of the screen, used to blend in
			//This can be useful if you want the background to fade in while games load
			byte fadeAlpha = this.TransitionAlpha;

			// SpriteBlendMode.None ignores alpha, so the fade is done by scaling the tint toward
			// black instead of through transparency.
			spritebatch.Begin(SpriteBlendMode.None);
				//Draw the background
				spritebatch.Draw(backgroundTexture, new Vector2(0,0),
					new Color(fadeAlpha, fadeAlpha, fadeAlpha));
			spritebatch.End();
		}
	}
}
