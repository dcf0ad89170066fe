using System;
using Microsoft.Xna.Framework;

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

        public float particleDuration = 2;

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
    }
}
