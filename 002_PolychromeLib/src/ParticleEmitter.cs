/*
 * Spawns particles into a particle system at a fixed rate while the emitter moves. Each Update
 * spends the elapsed time plus the leftover from the previous call in whole particle intervals. It
 * places each particle at its proportional point between the last and new positions, optionally
 * adds random per-axis jitter, and carries the unspent remainder to the next call.
 */
using System;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class ParticleEmitter
    {
        ParticleSystem particleSystem;

        float timeBetweenParticles;

        Vector3 position;
        Vector3 previousPosition;

        float timeLeftOver;
        public Vector3 jitter = Vector3.Zero;
        Vector3 currentOffset;

        /// <summary>
        /// Constructs a new particle emitter object, for the specified
        /// particle system.
        /// </summary>
        public ParticleEmitter(ParticleSystem particleSystem,
                                  float particlesPerSecond,
                                  Vector3 initialPosition)
        {
            this.particleSystem = particleSystem;
            // E.g. 20 particles per second gives 0.05 s between particles. Zero gives infinity, so
            // nothing is ever emitted.
            this.timeBetweenParticles = 1.0f / particlesPerSecond;
            this.previousPosition = initialPosition;
        }
        
        /// <summary>
        /// Updates the emitter and adds new particles to the system.
        /// </summary>
        public void Update(GameTime gameTime, Vector3 newPosition)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            // Work out how much time has passed since the previous update.
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (elapsedTime > 0)
            {
                float timeToSpend = timeLeftOver + elapsedTime;
                // Starting at minus the leftover makes the first particle's time count from the
                // end of the previous update. For example, leftover 0.03, elapsed 0.05 and
                // interval 0.05 give timeToSpend 0.08, a first time of 0.02, mu 0.4 and 0.03
                // carried over.
                float currentTime = -timeLeftOver;

                while (timeToSpend > timeBetweenParticles)
                {
                    currentTime += timeBetweenParticles;
                    timeToSpend -= timeBetweenParticles;

                    // Fraction of the way through this frame's movement, used to place the
                    // particle along the path.
                    float mu = currentTime / elapsedTime;

                    position = Vector3.Lerp(previousPosition, newPosition, mu);
                    
                    // A zero jitter vector skips the random offset. Each non-zero axis adds a
                    // uniform offset in the range minus jitter to plus jitter.
                    if (jitter != Vector3.Zero)
                    {
                        currentOffset = new Vector3(RandomNumber.RandomBetween(-jitter.X, jitter.X), RandomNumber.RandomBetween(-jitter.Y, jitter.Y), RandomNumber.RandomBetween(-jitter.Z, jitter.Z));
                        position += currentOffset;
                    }

                    particleSystem.AddParticle(position, Vector3.Zero);
                }

                // Unspent time is kept so the emission rate holds steady across frames of any
                // length.
                timeLeftOver = timeToSpend;
            }
            // Updated even when no time passed, so the next interpolation starts from the latest
            // position.
            previousPosition = newPosition;
        }
    }
}
