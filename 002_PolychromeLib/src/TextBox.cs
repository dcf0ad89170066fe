/*
 * Draws a tutorial text panel: a background, an optional graphic loaded by name, an A button image
 * and a text string, each at a fixed offset from the panel position. The second constructor
 * switches to another layout, anchored at pos2 with its own offsets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace PolychromeLib
{
    public class TextBox
    {
        public string name;
        public string text;
        public Texture2D background;
        Texture2D graphicTex;
        Texture2D ButtonATexture;

        ContentManager content;

        public bool active;

        public Vector2 pos = new Vector2(250, 86);

        public bool version2;

        Vector2 textPos = new Vector2(40, 30);
        Vector2 graphicPos = new Vector2(580, 40);
        Vector2 ButtonAPos = new Vector2(610, 430);

        public Vector2 pos2 = new Vector2(850, 40);

        Vector2 textPos2 = new Vector2(26, 30);
        Vector2 graphicPos2 = new Vector2(380, 40);
        Vector2 ButtonAPos2 = new Vector2(300, 430);

        public TextBox(string thisName, ContentManager thisContent, Texture2D bk, Texture2D buttonA)
        {
            name = thisName;
            content = thisContent;
            background = bk;
            ButtonATexture = buttonA;
        }

        /// <summary>
        /// The value of second is never read. Only choosing this overload matters, because it sets
        /// version2.
        /// </summary>
        public TextBox(string thisName, ContentManager thisContent, Texture2D bk, Texture2D buttonA, int second)
        {
            name = thisName;
            content = thisContent;
            version2 = true;
            background = bk;
            ButtonATexture = buttonA;
        }

        public void AddGraphic(string name)
        {
            // Asset names resolve under Textures/Tutorial/, so step1 loads
            // Textures/Tutorial/step1. Calling again replaces the graphic.
            graphicTex = content.Load<Texture2D>("Textures/Tutorial/" + name);
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            if (!version2)
            {
                spriteBatch.Draw(background, pos, Color.White);
                // The graphic is drawn only after AddGraphic has loaded one.
                if (graphicTex != null)
                {
                    spriteBatch.Draw(graphicTex, pos + graphicPos, Color.White);
                }
                spriteBatch.Draw(ButtonATexture, pos + ButtonAPos, Color.White); //The A button graphic

                // Offsets are relative to pos: with the defaults, the text starts at (290, 116)
                // and the A button at (860, 516).
                spriteBatch.DrawString(font, text, pos + textPos, Color.White);

            }
            else if (version2)
            {
                spriteBatch.Draw(background, pos2, Color.White);
                if (graphicTex != null)
                {
                    spriteBatch.Draw(graphicTex, pos2 + graphicPos2, Color.White);
                }
                spriteBatch.Draw(ButtonATexture, pos2 + ButtonAPos2, Color.White); //The A button graphic

                // In this layout the text starts at (876, 70) and the A button at (1150, 470).
                spriteBatch.DrawString(font, text, pos2 + textPos2, Color.White);

            }

        }
    }
}
