// Stand-in for XNA 3.1 graphics members that MonoGame (the XNA 4.0 API) lacks: each hands its
// work on to MonoGame's own calls.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Unlike XNA 3.1, where SaveStateMode.SaveState restored the device's earlier render state
    /// when the batch ended, this stub ignores stateMode and saves or restores nothing.
    /// </summary>
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SaveStateMode { None, SaveState }

    /// <summary>A texture that receives a copy of the back buffer (GraphicsDevice.ResolveBackBuffer).</summary>
    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice device, int width, int height, int mipLevels, SurfaceFormat format)
            : base(device, width, height, mipLevels > 1, format) { }
    }

    public class RenderState
    {
        readonly GraphicsDevice device;
        public RenderState(GraphicsDevice device) { this.device = device; }

        public bool DepthBufferEnable
        {
            get { return device.DepthStencilState.DepthBufferEnable; }
            set { device.DepthStencilState = value ? DepthStencilState.Default : DepthStencilState.None; }
        }
    }

    public class VertexStream
    {
        readonly GraphicsDevice device;
        public VertexStream(GraphicsDevice device) { this.device = device; }

        public void SetSource(VertexBuffer buffer, int offsetInBytes, int vertexStride)
        {
            device.SetVertexBuffer(buffer, offsetInBytes / vertexStride);
        }
    }

    public static class Xna31Graphics
    {
        static BlendState ToBlendState(SpriteBlendMode mode)
        {
            switch (mode)
            {
                case SpriteBlendMode.None: return BlendState.Opaque;
                case SpriteBlendMode.Additive: return BlendState.Additive;
                default: return BlendState.NonPremultiplied;
            }
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, ToBlendState(blendMode));
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            spriteBatch.Begin(sortMode, ToBlendState(blendMode));
        }

        /// <summary>Copies the back buffer into the texture.</summary>
        public static void ResolveBackBuffer(this GraphicsDevice device, ResolveTexture2D texture)
        {
            int width = System.Math.Min(texture.Width, device.PresentationParameters.BackBufferWidth);
            int height = System.Math.Min(texture.Height, device.PresentationParameters.BackBufferHeight);
            Color[] pixels = new Color[width * height];
            device.GetBackBufferData(new Rectangle(0, 0, width, height), pixels, 0, pixels.Length);
            texture.SetData(0, new Rectangle(0, 0, width, height), pixels, 0, pixels.Length);
        }

        /// <summary>
        /// This stub does nothing here, unlike XNA 3.1, where Effect.Begin started the active
        /// technique; here only EffectPass.Begin applies anything.
        /// </summary>
        public static void Begin(this Effect effect) { }

        public static void End(this Effect effect) { }

        /// <summary>Applies the pass, as XNA 3.1's EffectPass.Begin did.</summary>
        public static void Begin(this EffectPass pass) { pass.Apply(); }

        public static void End(this EffectPass pass) { }

        extension(GraphicsDevice device)
        {
            public RenderState RenderState => new RenderState(device);

            public VertexStream[] Vertices => new[] { new VertexStream(device) };
        }

        extension(ModelMesh mesh)
        {
            public VertexBuffer VertexBuffer => mesh.MeshParts[0].VertexBuffer;

            public IndexBuffer IndexBuffer => mesh.MeshParts[0].IndexBuffer;
        }

        extension(ModelMeshPart part)
        {
            public int StreamOffset => 0;

            public int VertexStride => part.VertexBuffer.VertexDeclaration.VertexStride;

            public int BaseVertex => part.VertexOffset;
        }
    }
}
