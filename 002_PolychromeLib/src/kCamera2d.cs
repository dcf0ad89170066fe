/*
 * Holds a single 2D camera position, set in the constructor and publicly writable, and has no
 * other behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    public class kCamera2d
    {
        public Vector2 position;

        public kCamera2d(Vector2 thisPosition)
        {
            position = thisPosition;
        }
    }

}
