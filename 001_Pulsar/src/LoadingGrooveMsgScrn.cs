#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Pulsar
{
    /// <summary>
    /// A popup screen that shows a loading message for a short time
    /// and then closes itself.
    /// </summary>
    class LoadingGrooveMsgScrn : GameScreen
    {
        #region Fields

        string message;

        Texture2D bkTexture;

        /// <summary>
        /// Milliseconds since the first Update, compared with screenDuration.
        /// </summary>
        double timer;
        
        /// <summary>
        /// 2200 ms, so the popup starts closing about 2.2 s after it first updates, then takes the
        /// 0.2 s transition off.
        /// </summary>
        double screenDuration = 2200;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Completed;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor sets the standard "Loading Beat..." message.
        /// </summary>
        public LoadingGrooveMsgScrn()
        {
            message = "Loading Beat...";
            // As a popup, the screens beneath keep drawing.
            IsPopup = true;

            TransitionOnTime  = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads the graphics content of the message
        /// </summary>
        public override void LoadContent()
        {
            
            // The game's shared ContentManager caches the texture, so it stays loaded after this
            // screen closes.
            ContentManager content = ScreenManager.Game.Content;

            bkTexture = content.Load<Texture2D>(@"Textures/UI/UI_pauseScreenBk");

        }
        #endregion


        #region Handle Input

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            timer += gameTime.ElapsedGameTime.TotalMilliseconds;

            // The comparison is strictly greater, so exactly 2200 ms does not yet close the
            // screen.
            if (timer > screenDuration) {
                ExitScreen();
            }

        }

        /// <summary>
        /// Ignores user input while the message is shown.
        /// </summary>
        public override void HandleInput(InputState input)
        {

        }
        #endregion


        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // Center the message text in the viewport.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = font.MeasureString(message);
            
            // Example: a 1280 by 720 viewport and text 200 by 40 give (540, 340).
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // Pads 32 pixels left and right and 16 above and below. The example gives a box at
            // (508, 324) sized 264 by 72.
            Rectangle bkRect = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16, (int)textSize.X + 64, (int)textSize.Y + 32);

            // Box and text share the transition alpha, so they fade together.
            Color textColor = new Color(255, 255, 255, (int)TransitionAlpha);

            // Draw the message box text.
            spriteBatch.Begin();
            spriteBatch.Draw(bkTexture, bkRect, textColor);
            spriteBatch.DrawString(font, message, textPosition, textColor);
            spriteBatch.End();
        }

        #endregion
    }
}
