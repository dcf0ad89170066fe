/*
 * Shows a static controls help page over a full background image. LoadContent loads the background
 * and text-box textures through the screen's own ContentManager, then builds the text boxes and
 * switches on the first one. Draw paints the background and every active text box with the shared
 * small font. Update polls the pad chosen in Options.playerID and exits when B is down.
 * UnloadContent releases every asset loaded through that manager.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using PolychromeLib;

namespace Pulsar
{
    class ControlsScreen : GameScreen
    {
        
        /// <summary>
        /// Created on the first LoadContent call. UnloadContent unloads only the assets that went
        /// through it, not the game's shared content.
        /// </summary>
        ContentManager content;
        Texture2D controlsTexture;

        /// <summary>
        /// Overwritten on every Update with a raw GamePad reading. It does not go through the
        /// ScreenManager's InputState.
        /// </summary>
        public GamePadState currentState;

        private Texture2D textBoxBk;
        private Texture2D texButtonA;
        private Texture2D texButtonB;


        /// <summary>
        /// Filled by CreateTextBoxes. Draw dereferences every slot, so LoadContent must run before
        /// the first Draw.
        /// </summary>
        TextBox[] textBoxes = new TextBox[2];

        public ControlsScreen()
        {

            // With zero transition times the screen appears and leaves at once.
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }



        /// <summary>
        /// Passes content and the loaded textures to each TextBox, so it must run after those
        /// textures are loaded.
        /// </summary>
        void CreateTextBoxes()
        {
            for (int i = 0; i < textBoxes.Length; i++)
            {
                textBoxes[i] = new TextBox("textBox_" + i, content, textBoxBk, texButtonB);
            }

            textBoxes[0].text = "         CONTROLS: \nLeft Thumbstick moves cursor. \n'A' adds a note at cursor. \n'B' removes a note at cursor, if there is one. \nRight Thumbstick up/down modifies a note's volume. \nLeft trigger removes all notes in a four row group. \nStart and stop extra loops (bars below main grid) using \n'A' and 'B' buttons. \nPress and Hold 'X' and drag cursor to define a rectangular area. \nPress 'B' with area defined to remove all notes in area. \nPress 'Y' with area defined to repeat area. \nPress 'X' to undefine area once it is no longer needed. \n";


            textBoxes[1].text = "controls 2";

        }


        // Load graphics content for the game.
        public override void LoadContent()
        {
            // The null check lets a repeated LoadContent call reuse the existing manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            controlsTexture = content.Load<Texture2D>("Textures/Background/Controls");


            textBoxBk = content.Load<Texture2D>("Textures/UI/UI_textBoxBk");
            texButtonA = content.Load<Texture2D>("Textures/UI/UI_buttonA");
            texButtonB = content.Load<Texture2D>("Textures/UI/UI_buttonB");

            // This call has to follow the texture loads above, or the boxes receive null textures.
            CreateTextBoxes();

            // Only this box is switched on, so Draw shows this one alone.
            textBoxes[0].active = true;

        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();

        }



        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // Passes false in place of the caller's coveredByOtherScreen, so the base update never
            // treats this screen as covered.
            base.Update(gameTime, otherScreenHasFocus, false);

            currentState = GamePad.GetState((PlayerIndex)Options.playerID);

            // This tests the held state, not a new press, so any frame with B down triggers the
            // sound and the exit.
            if (currentState.Buttons.B == ButtonState.Pressed)
            {
                Game.PlayMenuSound1();

                ExitScreen();
            }

        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0,
                                                 viewport.Width, viewport.Height);


            // TransitionAlpha is used as a grey level for the tint. A value of 255 leaves the
            // texture unchanged, and lower values darken it.
            byte fade = TransitionAlpha;



            spriteBatch.Begin();


            spriteBatch.Draw(controlsTexture, new Vector2(0.0f, 0.0f),
                             new Color(fade, fade, fade));



            // The boxes are drawn after the background in the same batch, so they appear on top of
            // it.
            for (int i = 0; i < textBoxes.Length; i++)
            {
                if (textBoxes[i].active)
                {
                    textBoxes[i].Draw(spriteBatch, ScreenManager.FontSmall);
                }


            }







            spriteBatch.End();
        }




    }

}
