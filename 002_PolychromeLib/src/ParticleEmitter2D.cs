/*
 * Emits particles into a ParticleSystem2D at a fixed rate while following a moving point. Each
 * Update spends the frame's time plus the leftover from earlier frames in steps of
 * timeBetweenParticles. Each particle is placed along the path from the previous position to the
 * new one, with optional random jitter. An attached agent, when set, is advanced here and supplies
 * the position instead of the caller.
 */
using Microsoft.Xna.Framework;
using System;

namespace PolychromeLib
{
    public class ParticleEmitter2D
    {
        ParticleSystem2D particleSystem;

        public float timeBetweenParticles;

        Vector2 position, previousPosition;

        /// <summary>
        /// Time carried between frames that was too short for another particle, which keeps the
        /// rate steady across uneven frames.
        /// </summary>
        float timeLeftOver;

        Vector2 currentOffset;

        public Vector2 jitter = Vector2.Zero;

        public Agent agent;

        public ParticleEmitter2D(ParticleSystem2D particleSystem,
                                 float particlesPerSecond,
                                 Vector2 initialPosition)
        {
            this.particleSystem = particleSystem;
            // Example: 50 particles per second gives 0.02 seconds between particles.
            this.timeBetweenParticles = 1 / particlesPerSecond;
            this.previousPosition = initialPosition;
        }

        public void Update(GameTime gameTime, Vector2 newPosition)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");
            

            // When an agent is attached, it is moved here and its position replaces the one passed
            // in.
            if(agent != null)
            {
                agent.Update(gameTime);
                newPosition = agent.pos;
            }

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // If the emitter is moving faster than the particle system can
            // keep up, interpolate between the last and current positions.
            if (elapsedTime > 0)
            {
                Vector2 velocity = (newPosition - previousPosition) / elapsedTime;

                // Example at 0.02 s spacing: a leftover of 0.01 and a 0.05 frame give 0.06 to
                // spend. Particles land at 0.01 and 0.03 into the frame (mu 0.2 and 0.6), and 0.02
                // is carried over, since the loop needs strictly more than one interval.
                float timeToSpend = timeLeftOver + elapsedTime;
                float currentTime = -timeLeftOver;

                while (timeToSpend > this.timeBetweenParticles)
                {
                    currentTime += this.timeBetweenParticles;
                    timeToSpend -= this.timeBetweenParticles;

                    // Compute the interpolation value.
                    float mu = currentTime / elapsedTime;

                    // Compute the position of the emitting source.
                    position = Vector2.Lerp(previousPosition, newPosition, mu);
                    if (jitter != Vector2.Zero)
                    {
                        currentOffset = new Vector2(RandomNumber.RandomBetween(-jitter.X, jitter.X),
                            RandomNumber.RandomBetween(-jitter.Y, jitter.Y));
                        position += currentOffset;
                    }

                    // Create the particle.
                    particleSystem.AddParticle(position);
                }

                timeLeftOver = timeToSpend;
            }

            // Stored even when no time passed, so the next frame interpolates from here.
            previousPosition = newPosition;
        }


    }
}
