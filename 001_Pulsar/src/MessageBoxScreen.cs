/*
 * A popup that shows a message plus the control hint over a darkened backdrop, raises Accepted
 * when the player confirms, and closes in 0.2 seconds either way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pulsar
{
    /// <summary>
    /// A popup question over the dimmed screens beneath. Accepting raises Accepted and closes the
    /// box; cancelling closes it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        string message;
        Texture2D bkTexture;

        public event EventHandler<EventArgs> Accepted;

        public MessageBoxScreen(string message)
        {
            // The hint is part of the message, so the measured text and its background box include
            // it.
            this.message = message + "\nA button, Space, Enter = ok\nB button, Esc = cancel";
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            bkTexture = ScreenManager.Game.Content.Load<Texture2D>("Textures/UI/UI_pauseScreenBk");
        }

        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect)
            {
                // Accepted is raised before ExitScreen, while the box is still on the stack; with
                // no subscribers nothing is raised.
                if (Accepted != null)
                    Accepted(this, EventArgs.Empty);
                ExitScreen();
            }
            else if (input.MenuCancel)
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Integer arithmetic: fully on, 255 * 2 / 3 gives 170, so the screens beneath stay
            // partly visible.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - textSize) / 2;
            // The background extends 32 pixels past the text on each side and 16 above and below.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                                          (int)textSize.X + 64, (int)textSize.Y + 32);
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(bkTexture, backgroundRectangle, color);
            spriteBatch.DrawString(font, message, textPosition, color);
            spriteBatch.End();
        }
    }
}
