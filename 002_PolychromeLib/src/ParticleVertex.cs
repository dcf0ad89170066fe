/*
 * Per-vertex layout for particles: position, velocity carried in the normal slot, a packed random
 * colour and a time value in a texture coordinate. The byte offsets are 0, 12, 24 and 28, giving
 * 32 bytes per vertex.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    struct ParticleVertex
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public Color Random;
        public float Time;

        public static readonly VertexElement[] VertexElements = 
        {
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(3 * 4, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
            new VertexElement(6 * 4, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(7 * 4, VertexElementFormat.Single, VertexElementUsage.TextureCoordinate, 0),
        };

        /// <summary>
        /// Three floats plus three floats plus four colour bytes plus one float equals 32 bytes.
        /// </summary>
        public const int SizeInBytes = 8 * 4;
    }
}
