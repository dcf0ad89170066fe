#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Pulsar
{
    /// <summary>
    /// The how to play screen shows a picture of the game's controls
    /// and closes when the user presses B.
    /// </summary>
    class DescriptionScreen : GameScreen
    {
        #region Fields

        ContentManager content;

        Texture2D controlsTexture;

        public GamePadState currentState;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public DescriptionScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5f);
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);
        }


        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            controlsTexture = content.Load<Texture2D>("Textures/UI/controls");



        }


        /// <summary>
        /// Unload graphics content used by the screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the GameScreen and exits it when B is pressed.
        /// </summary>
        /// <param name="gameTime">Time elapsed since the last call to Update</param>
        /// <param name="otherScreenHasFocus">bool which represents if another GameScreen has input focus</param>
        /// <param name="coveredByOtherScreen">bool which represents if this GameScreen is covered by another GameScreen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // coveredByOtherScreen is passed as false, so this screen keeps updating even when
            // another screen covers it.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Reads the chosen player's pad and checks the held state rather than a new press.
            currentState = GamePad.GetState((PlayerIndex)Options.playerID);

            // The held check fires every frame B is down, so ExitScreen may be called again during
            // the 0.5 second transition off.
            if (currentState.Buttons.B == ButtonState.Pressed)
            {
                ExitScreen();
            }


        }


        /// <summary>
        /// Draws the controls picture.
        /// </summary>
        /// <param name="gameTime">Time elapsed since the last call to Draw</param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            byte fade = TransitionAlpha;

            // With no blending the texture is drawn opaque; the fade comes only from darkening the
            // tint by TransitionAlpha.
            spriteBatch.Begin(SpriteBlendMode.None);
            // The picture is drawn at its own size from the top-left corner; the full-screen
            // rectangle above is not used.
            spriteBatch.Draw(controlsTexture, new Vector2(0, 0), new Color(fade, fade, fade));
            spriteBatch.End();
        }


        #endregion
    }
}
