using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    /// <summary>
    /// The 3D particles that a ParticleEmitter feeds: a ring buffer of ParticleVertex, each
    /// stamped with a random colour and the time it was added, retired once older than
    /// particleDuration.
    /// </summary>
    public class ParticleSystem
    {
        ParticleVertex[] particles;
        int firstActiveParticle;
        int firstFreeParticle;
        float currentTime;
        BasicEffect effect;

        public float particleDuration = 2;
        public float size = 0.1f;

        public ParticleSystem(int maxParticles)
        {
            particles = new ParticleVertex[maxParticles];
        }

        public int ActiveParticleCount
        {
            get { return (firstFreeParticle - firstActiveParticle + particles.Length) % particles.Length; }
        }

        /// <summary>
        /// Adds a particle; when the buffer is full the new particle is dropped.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            int nextFreeParticle = (firstFreeParticle + 1) % particles.Length;
            if (nextFreeParticle == firstActiveParticle)
                return;

            particles[firstFreeParticle].Position = position;
            particles[firstFreeParticle].Velocity = velocity;
            particles[firstFreeParticle].Random = new Color(RandomNumber.RandomInt(0, 255), RandomNumber.RandomInt(0, 255), RandomNumber.RandomInt(0, 255), RandomNumber.RandomInt(0, 255));
            particles[firstFreeParticle].Time = currentTime;
            firstFreeParticle = nextFreeParticle;
        }

        public void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            while (firstActiveParticle != firstFreeParticle && currentTime - particles[firstActiveParticle].Time > particleDuration)
                firstActiveParticle = (firstActiveParticle + 1) % particles.Length;
        }

        /// <summary>
        /// Draws each active particle as a small triangle of its random colour, facing down -Z.
        /// </summary>
        public void Draw(GraphicsDevice device, Matrix view, Matrix projection)
        {
            int count = ActiveParticleCount;
            if (count == 0)
                return;
            if (effect == null)
                effect = new BasicEffect(device) { VertexColorEnabled = true };
            VertexPositionColor[] vertices = new VertexPositionColor[count * 3];
            for (int i = 0; i < count; i++)
            {
                ParticleVertex p = particles[(firstActiveParticle + i) % particles.Length];
                Vector3 at = p.Position;
                vertices[i * 3] = new VertexPositionColor(at + new Vector3(0, size, 0), p.Random);
                vertices[i * 3 + 1] = new VertexPositionColor(at + new Vector3(size, -size, 0), p.Random);
                vertices[i * 3 + 2] = new VertexPositionColor(at + new Vector3(-size, -size, 0), p.Random);
            }
            effect.View = view;
            effect.Projection = projection;
            effect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, count);
        }
    }
}
