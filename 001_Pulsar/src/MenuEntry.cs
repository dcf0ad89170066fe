/*
 * A single selectable text line in a menu screen. It raises Selected when chosen and eases a
 * selection fade up or down each frame. It draws itself larger, shifted left and white when
 * selected, and orange otherwise.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pulsar
{
    class MenuEntry
    {
        string text;

        /// <summary>
        /// Update keeps this between 0 and 1.
        /// </summary>
        float selectionFade;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public event EventHandler<EventArgs> Selected;

        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
            {
                Selected(this, EventArgs.Empty);
            }
        }


        public MenuEntry(string text)
        {
            this.text = text;
        }


        public virtual void Update(MenuScreen screen, bool isSelected,GameTime gameTime)
        {
            // The rate is four units per second, so at 60 frames a second each frame moves about
            // 0.067 and a full fade takes a quarter second.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
        }


        public virtual void Draw(MenuScreen screen, Vector2 position,
                                 bool isSelected, GameTime gameTime)
        {
            Color menuColor = new Color(255, 140, 15, 255);
            Color color = isSelected ? new Color(250, 250, 250, 255)
                                               : menuColor;


            float scale = 1;

            if (isSelected)
            {
                position.X -= 10;
                scale = 1.15f;
            }


            // Alpha comes from the screen's TransitionAlpha, so entries fade in and out with their
            // screen.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);


            ScreenManager manager = screen.ScreenManager;
            SpriteBatch spriteBatch = manager.SpriteBatch;
            SpriteFont font = manager.Font;

            // Putting the origin at half the line height centers the text vertically on
            // position.Y.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            spriteBatch.DrawString(font, text, position, color, 0,
                                   origin, scale, SpriteEffects.None, 0);
        }


        /// <summary>
        /// The height is one font line, even for a selected entry drawn at 1.15 scale.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }

    }
}
