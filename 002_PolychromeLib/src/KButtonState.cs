/*
 * Lists the four display states of a button, with StickyPressed kept apart from an ordinary
 * Pressed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace PolychromeLib
{
    public enum KButtonState {Normal, Highlighted, Pressed, StickyPressed }
}
