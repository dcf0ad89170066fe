/*
 * Runs a fixed pool of Particle objects for one scene item. A subclass fills in spawn ranges and
 * flags through InitializeConstants, and Initialize builds the pool. The Add, FillScreen and Emit
 * methods then pull idle particles from a queue and give each one a random direction, speed,
 * lifetime, scale and spin. Update advances every in-use particle and requeues each one whose
 * update turns it inactive, while Draw fades and scales them over their lifetime; in pulsar mode,
 * Update also emits on beats read from MusicTimer. Initialize must run before any other method,
 * since the pool and queue are null until then.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    public abstract class ParticleSystem2D : SceneItem
    {
        #region variables, getters and setters

        /// <summary>
        /// Texture handed to each new particle; when randomTexturePerParticle is set, it is
        /// overwritten from texArray before every spawn.
        /// </summary>
        public Texture2D texture;
        public Texture2D[] texArray;
        public string textureFilename;
        /// <summary>
        /// The screen size bounds the random positions chosen by AddParticleRandom and FillScreen;
        /// the four-argument constructor replaces these defaults.
        /// </summary>
        public int screenWidth = 1280;
        public int screenHeight = 720;

        public Particle[] particles;
        /// <summary>
        /// Holds the particles of the array that are free to spawn; when it is empty, every spawn
        /// call adds nothing.
        /// </summary>
        private Queue<Particle> freeParticles;
        /// <summary>
        /// Spawn point for Emit in one-location mode, and the position passed to the emitter on
        /// each update; it is separate from position.
        /// </summary>
        public Vector2 emitPosition = new Vector2(640, 360);
        /// <summary>
        /// Scale factor at birth; Draw moves it toward the particle's own scale as the particle
        /// ages.
        /// </summary>
        public float startingScale = .75f;

        public Curve curveAlpha_1;

        public int FreeParticleCount { get { return freeParticles.Count; } }

        public Vector2 position = new Vector2(640, 380);

        public int minNumParticles;
        public int maxNumParticles;
        public float minInitialSpeed;
        public float maxInitialSpeed;
        public float minRotationSpeed;
        public float maxRotationSpeed;
        public float minLifetime;
        public float maxLifetime;
        public float minScale;
        public float maxScale;

        public float acceleration = 0f;

        public Color color;
        public SpriteBlendMode spriteBlendMode;

        /// <summary>
        /// if true, then will draw to the visFx layer
        /// </summary>
        public bool isVisFx;
        /// <summary>
        /// Gates both the beat-driven pulsing and the attached emitter, but not the updating of
        /// particles already in flight.
        /// </summary>
        public bool active = false;
        public bool isPulsar = false;
        /// <summary>
        /// Only 1 (emit at each bar start) and 16 (emit at each sixteenth note) have any effect in
        /// CheckForPulsing.
        /// </summary>
        public int pulseTime = 1;

        public bool visFillScreen = false;
        public bool visOneLocation = false;
        public bool useCurveAlpha_1 = false;
        public bool useRandomColor = false;
        public bool randomTexturePerParticle = false;

        /// <summary>
        /// Pool size read by Initialize; a change made afterwards takes effect only when Initialize
        /// runs again.
        /// </summary>
        public int numParticlesInArray = 32;

        public ParticleEmitter2D emitter;

        #endregion

        public ParticleSystem2D(SceneGraph thisSceneGraph, int thisLayer, int width, int height)
            : base(thisSceneGraph, thisLayer)
        {
            this.screenWidth = width;
            this.screenHeight = height;
        }

        public ParticleSystem2D(SceneGraph thisSceneGraph, int thisLayer)
            : base(thisSceneGraph, thisLayer)
        { }

        protected abstract void InitializeConstants();

        public void Initialize()
        {
            // Called first so that the flags, texArray and pool size read below are the values the
            // subclass set.
            InitializeConstants();

            if (useRandomColor)
            {
                PickRandomColor();
            }

            // With a texture array but no per-particle choice, one texture is drawn here and
            // shared by every particle.
            if (texArray != null)
            {
                if (!randomTexturePerParticle)
                {
                    PickRandomTexture();
                }
            }

            // Rebuilding the array and queue discards any particles in flight, and every slot
            // starts out in the queue.
            particles = new Particle[numParticlesInArray];

            freeParticles = new Queue<Particle>(numParticlesInArray);

            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            // The alpha curve is created only when this flag is set, and Draw reads the curve only
            // under the same flag.
            if (useCurveAlpha_1)
            {
                curveAlpha_1 = new CurveAlpha_1();
            }
        }

        /// <summary>
        /// Fill-screen mode wins when both flags are set; with neither flag set, Emit spawns
        /// nothing.
        /// </summary>
        public void Emit()
        {
            if (visFillScreen)
            {
                FillScreenAuto();
            }
            else if (visOneLocation)
            {
                AddParticles(emitPosition);
            }
        }

        public void AddParticles(Vector2 where)
        {
            // Figure out how many new particles we want to
            // create, between the user specified min and max.
            int numParticles = RandomNumber.RandomBetween(
                minNumParticles, maxNumParticles);


            // The loop ends early when the pool runs dry, so fewer than numParticles may appear;
            // the shortfall is dropped, not deferred.
            for (int i = 0; (i < numParticles) && (freeParticles.Count > 0); ++i)
            {
                // Grab a particle from the freelist.
                Particle p = freeParticles.Dequeue();

                InitializeParticle(p, where);
            }
        }

        public void AddParticles(Vector2 where, float diameter)
        {

            // Figure out how many new particles we want to
            // create, between the user specified min and max.
            int numParticles = RandomNumber.RandomBetween(
                minNumParticles, maxNumParticles);
           

            for (int i = 0; (i < numParticles) && (freeParticles.Count > 0); ++i)
            {
                // Grab a particle from the freelist.
                Particle p = freeParticles.Dequeue();
                Vector2 newWhere = Vector2.Zero;
                // The offset covers -diameter/2..diameter/2 on each axis, a square centred on where.
                newWhere.X = where.X - diameter / 2 + RandomNumber.RandomBetween(0, diameter);
                newWhere.Y = where.Y - diameter / 2 + RandomNumber.RandomBetween(0, diameter);

                InitializeParticle(p, newWhere);
            }
        }

        public void AddParticle(Vector2 where)
        {
            if (freeParticles.Count > 0)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }

        public void AddParticle(Vector2 where, float alphaMod)
        {
            if (freeParticles.Count > 0)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where, alphaMod);
            }
        }

        public void AddParticleRandom()
        {
            if (freeParticles.Count > 0)
            {
                Particle p = freeParticles.Dequeue();
                Vector2 where = new Vector2(RandomNumber.RandomBetween(0f, (float)screenWidth),
                    RandomNumber.RandomBetween(0f, (float)screenHeight));

                InitializeParticle(p, where);
            }
        }

        /// <summary>
        /// Places particles on the circle's edge, not inside it: each gets a random angle and sits
        /// exactly radius away from where, so radius 0 puts them all at where.
        /// </summary>
        public void AddParticlesCircleEdge(Vector2 where, float radius)
        {
            // Figure out how many new particles we want to
            // create, between the user specified min and max.
            int numParticles = RandomNumber.RandomBetween(
                minNumParticles, maxNumParticles);


            for (int i = 0; (i < numParticles) && (freeParticles.Count > 0); ++i)
            {

                // random radial
                float randomRadian = RandomNumber.RandomBetween(0f, MathHelper.TwoPi);

                Vector2 randomDirection = new Vector2((float)Math.Cos(randomRadian), (float)Math.Sin(randomRadian));
                Vector2 resultLoc = (randomDirection * radius) + where;

                // Grab a particle from the freelist.
                Particle p = freeParticles.Dequeue();

                InitializeParticle(p, resultLoc);
            }
        }

        /// <summary>
        /// Velocity and acceleration share the same random unit direction, so acceleration speeds a
        /// particle up along its path, or slows it down when negative.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            // The direction is randomly chosen.
            Vector2 direction = PickRandomDirection();

            // Pick some random values for our particle.
            float velocity = RandomNumber.RandomBetween(
                minInitialSpeed, maxInitialSpeed);
            float lifetime = RandomNumber.RandomBetween(
                minLifetime, maxLifetime);
            float scale = RandomNumber.RandomBetween(
                minScale, maxScale);
            float rotationSpeed = RandomNumber.RandomBetween(
                minRotationSpeed, maxRotationSpeed);

            // This writes the shared texture field, so the last randomly picked texture stays
            // selected for later spawns if the per-particle flag is turned off.
            if (texArray != null)
            {
                if (randomTexturePerParticle)
                {
                    texture = texArray[RandomNumber.RandomInt(0, texArray.Length - 1)];
                }
            }

            // Then initialize it.
            p.Initialize(where, velocity * direction,
                acceleration * direction, lifetime, scale, rotationSpeed, color, texture);
        }

        /// <summary>
        /// Same as the other overload, but passes alphaMod through to the particle; Draw multiplies
        /// it into the fade alpha.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where, float alphaMod)
        {
            // The direction is randomly chosen.
            Vector2 direction = PickRandomDirection();

            // Pick some random values for our particle.
            float velocity = RandomNumber.RandomBetween(
                minInitialSpeed, maxInitialSpeed);
            float lifetime = RandomNumber.RandomBetween(
                minLifetime, maxLifetime);
            float scale = RandomNumber.RandomBetween(
                minScale, maxScale);
            float rotationSpeed = RandomNumber.RandomBetween(
                minRotationSpeed, maxRotationSpeed);

            if (texArray != null)
            {
                if (randomTexturePerParticle)
                {
                    texture = texArray[RandomNumber.RandomInt(0, texArray.Length - 1)];
                }
            }

            // Then initialize it.
            p.Initialize(where, velocity * direction,
                acceleration * direction, lifetime, scale, rotationSpeed, color, texture, alphaMod);
        }

        /// <summary>
        /// Pulsing runs only when isVisFx, active and isPulsar are all set, while the emitter runs
        /// whenever one is attached and active is set.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (isVisFx)
            {
                if (active)
                {
                    UpdateVisFx();
                }
            }

            if (emitter != null && active)
            {
                emitter.Update(gameTime, emitPosition);
            }

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Every slot is scanned, and a particle goes back to the queue only on the update in
            // which it changes from active to inactive, so none is queued twice.
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(elapsedTime);

                    // If the update made the particle inactive, add it
                    // to the freelist.
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }
        }

        void UpdateVisFx()
        {
            if (isPulsar)
            {
                CheckForPulsing();
            }
        }

        /// <summary>
        /// Reads MusicTimer's beat flags for the current frame; any pulseTime other than 1 or 16
        /// never emits.
        /// </summary>
        void CheckForPulsing()
        {
            switch (pulseTime)
            {
                case 1:
                    {
                        if (MusicTimer.startOfBar)
                        {
                            Emit();
                        }
                    }
                    break;
                case 16:
                    {
                        if (MusicTimer.startOf16Note)
                        {
                            Emit();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Skips the scan entirely when the whole pool is queued, meaning no particle has been
        /// taken out.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw all active particles.
            if (freeParticles.Count < particles.Length)
            {
                foreach (Particle p in particles)
                {
                    float normalizedLifetime, alpha;

                    if (p.Active)
                    {
                        normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                        if (useCurveAlpha_1)
                        {
                            alpha = curveAlpha_1.Evaluate(normalizedLifetime);
                        }
                        else
                        {
                            // The default fade is the parabola 4t(1 − t), which is 0 at birth and
                            // death and 1 at half life; at t = 0.25, alpha is 0.75, giving an
                            // alpha byte of 0.75 × 255 ≈ 191 when alphaMod is 1.
                            alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                        }

                        // Make the particles fade in and fade out!

                        Color tint = new Color(p.tint.R, p.tint.G, p.tint.B, (byte)(alpha * 255 * p.alphaMod));

                        // The factor moves linearly from startingScale to the particle's scale and
                        // is then multiplied by that scale again; with scale 1.5 and startingScale
                        // 0.75, the drawn size goes from 1.125 at birth to 2.25 at expiry.
                        float scale = p.scale * (startingScale + ((p.scale - startingScale) * normalizedLifetime));

                        spriteBatch.Draw(p.texture, p.Position, null, tint,
                            p.Rotation, p.origin, scale, SpriteEffects.None, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the Draw above, but subtracts the camera position so that particles kept in
        /// world coordinates are drawn relative to the view.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 thisCamera2DPos)
        {
            // Draw all active particles.
            if (freeParticles.Count < particles.Length)
            {
                foreach (Particle p in particles)
                {
                    float normalizedLifetime, alpha;

                    if (p.Active)
                    {
                        normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                        if (useCurveAlpha_1)
                        {
                            alpha = curveAlpha_1.Evaluate(normalizedLifetime);
                        }
                        else
                        {
                            alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                        }

                        // Make the particles fade in and fade out!

                        Color tint = new Color(p.tint.R, p.tint.G, p.tint.B, (byte)(alpha * 255 * p.alphaMod));

                        float scale = p.scale * (startingScale + ((p.scale - startingScale) * normalizedLifetime));

                        spriteBatch.Draw(p.texture, p.Position - thisCamera2DPos, null, tint,
                            p.Rotation, p.origin, scale, SpriteEffects.None, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a unit vector at a random angle; subclasses can override this to narrow the
        /// spread.
        /// </summary>
        protected virtual Vector2 PickRandomDirection()
        {
            float angle = RandomNumber.RandomBetween(0, MathHelper.TwoPi);

            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        #region Fill Screen Methods
        /// <summary>
        /// Each placement goes through AddParticle, so once the pool is empty, the remaining
        /// iterations add nothing.
        /// </summary>
        public void FillScreen(int howMany)
        {
            for (int i = 0; i < howMany; i++)
            {
                Vector2 where = new Vector2(RandomNumber.RandomBetween(0f, (float)screenWidth),
                RandomNumber.RandomBetween(0f, (float)screenHeight));

                AddParticle(where);
            }
        }

        public void FillScreen(int howMany, float alphaMod)
        {
            for (int i = 0; i < howMany; i++)
            {
                Vector2 where = new Vector2(RandomNumber.RandomBetween(0f, (float)screenWidth),
                RandomNumber.RandomBetween(0f, (float)screenHeight));

                AddParticle(where, alphaMod);
            }
        }

        public void FillScreenAuto()
        {
            FillScreen(RandomNumber.RandomBetween(minNumParticles, maxNumParticles));
        }
        #endregion

        public virtual void PickRandomColor()
        {
            // Allows any hue, with lightness between 0.2 and 0.5 and saturation between 0.7 and 1.
            color = KColorMath.RandomColorClamped(0f, 360f, .2f, .5f, .7f, 1f);
        }

        /// <summary>
        /// Reads texArray.Length, so texArray must be non-null when this is called.
        /// </summary>
        public void PickRandomTexture()
        {
            texture = texArray[RandomNumber.RandomInt(0, texArray.Length - 1)];
        }
    }


    /// <summary>
    /// Short-lived additive white particles: one to five per spawn, lifetimes of 0.1–0.15, random
    /// spin and the alpha curve. No fill-screen or one-location mode is set here, so Emit adds
    /// nothing unless those flags are changed.
    /// </summary>
    public class PsAccent_1 : ParticleSystem2D
    {
        public PsAccent_1(SceneGraph thisSceneGraph, int thisLayer)
            :base(thisSceneGraph,thisLayer)
        { }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 2f;
            maxInitialSpeed = 3f;
            acceleration = 0f;
            minLifetime = 0.1f;
            maxLifetime = 0.15f;
            minScale = 1f;
            maxScale = 1.5f;
            minNumParticles = 1;
            maxNumParticles = 5;
            color = new Color(255, 255, 255, 255);
            minRotationSpeed = -1.6f;
            maxRotationSpeed = 1.6f;
            spriteBlendMode = SpriteBlendMode.Additive;
            isVisFx = true;
            useCurveAlpha_1 = true;
        }
    }
}
