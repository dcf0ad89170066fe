/*
 * Abstract shape base whose only member is a Render method with an empty body.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public abstract class Shape
    {

        public void Render()
        {
        }
    }
}
