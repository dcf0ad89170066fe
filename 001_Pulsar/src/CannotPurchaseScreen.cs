/*
 * Shows a one-entry menu whose title, split over two lines, says the gamertag cannot purchase
 * content. Its Back entry is wired to OnCancel, so selecting it closes the screen.
 */
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pulsar {
	/// <summary>
	/// Screen shown when the current gamertag cannot purchase content.
	/// </summary>
	class CannotPurchaseScreen : MenuScreen {
		public CannotPurchaseScreen()
			: 	base("This gamertag cannot \npurchase content") {
			var back = new MenuEntry("Back");

			back.Selected += OnCancel;

			MenuEntries.Add(back);
		}

		public override void Draw(GameTime gameTime) {
			SpriteBatch spritebatch = ScreenManager.SpriteBatch;

			spritebatch.Begin();
			spritebatch.End();

			base.Draw(gameTime);
		}
	}
}
