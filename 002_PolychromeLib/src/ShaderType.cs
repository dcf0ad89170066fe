/*
 * Names the four shader choices a material can use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    public enum ShaderType { basic, ambient, test, diffuse }
}
