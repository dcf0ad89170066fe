/*
 * Groups one material's diffuse, specular, normal and glow textures with a two-dimensional array
 * of z values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    public class KTexture
    {
        public Texture2D diffuse;
        public Texture2D spec;
        public Texture2D normals;
        public float[,] zValues;
        public Texture2D glow;
    }
}
