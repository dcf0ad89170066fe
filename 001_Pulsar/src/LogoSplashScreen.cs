/*
 * Shows the centred logo text on black, fades it in over one second and exits once its timer
 * passes 2.5 seconds, then fades out over one second and is removed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pulsar
{
    /// <summary>
    /// The opening splash: it covers the screens beneath, fades the logo text in, holds it, then
    /// exits, which uncovers the press-start screen.
    /// </summary>
    class LogoSplashScreen : GameScreen
    {
        const string logo = "Pulsar";
        double timer;
        /// <summary>
        /// Counted from the first update, so it includes the one second fade in: fully on at 1 s,
        /// exit starts at 2.5 s, removal at about 3.5 s.
        /// </summary>
        double screenDuration = 2500;

        public LogoSplashScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(1.0);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            timer += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (timer > screenDuration && !IsExiting)
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 position = new Vector2(viewport.Width, viewport.Height) / 2;

            ScreenManager.FadeBackBufferToBlack(255);

            spriteBatch.Begin();
            // The origin is half the measured text, so the text is centred on the viewport centre
            // and scaled 1.5 about that point.
            spriteBatch.DrawString(font, logo, position, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                                   0, font.MeasureString(logo) / 2, 1.5f, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
