/*
 * One drawable particle with its own motion, tint, scale and spin. Initialize sets up or resets
 * every field needed to reuse the object, Update advances motion and age by a time step, and
 * Active reports whether the particle is still alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
	public class Particle
	{
		public Vector2 Position;
		public Vector2 Velocity;
		public Vector2 Acceleration;
		/// <summary>
		/// Initialize replaces this tint, so the white default applies only to a particle that has
		/// never been initialized.
		/// </summary>
		public Color tint = new Color(255, 255, 255, 255);
		public Texture2D texture; // we're basically doing Sprite here...
		public Vector2 origin;

		float lifetime;
		float timeSinceStart;
		/// <summary>
		/// The first Initialize overload does not reset alphaMod, so a reused particle keeps
		/// whatever value it had before.
		/// </summary>
		public float alphaMod = 1; // used to tweak the alpha of this particular particle in order to produce constant alpha clouds
        public float scale;
		float rotation;
		float rotationSpeed;

		public float Lifetime
		{
			get { return lifetime; }
			set { lifetime = value; }
		}

		public float TimeSinceStart
		{
			get { return timeSinceStart; }
			set { timeSinceStart = value; }
		}
		
		public float Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}
		
		public float RotationSpeed
		{
			get { return rotationSpeed; }
			set { rotationSpeed = value; }
		}
		
		/// <summary>
		/// A particle is alive while its age is below its lifetime; a lifetime of 0 or less makes
		/// it inactive right after Initialize.
		/// </summary>
		public bool Active
		{
			get { return TimeSinceStart < Lifetime; }
		}
		
		public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float thisScale,
		                       float rotationSpeed, Color thisColor, Texture2D thisTexture)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.scale = thisScale;
            this.RotationSpeed = rotationSpeed;
            this.tint = thisColor;
            this.texture = thisTexture;

            // The origin is the texture centre, using integer division: a 33 by 33 texture gives
            // (16, 16).
            origin = new Vector2(texture.Width / 2, texture.Height / 2);

            TimeSinceStart = 0.0f;
            // Each particle starts at a random angle in the full circle, so identical bursts do
            // not all look the same.
            Rotation = RandomNumber.RandomBetween(0, MathHelper.TwoPi);
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float thisScale,
                               float rotationSpeed, Color thisColor, Texture2D thisTexture, float thisAlphaMod)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.scale = thisScale;
            this.RotationSpeed = rotationSpeed;
            this.tint = thisColor;
            this.texture = thisTexture;
            this.alphaMod = thisAlphaMod;

            origin = new Vector2(texture.Width / 2, texture.Height / 2);

            TimeSinceStart = 0.0f;
            Rotation = RandomNumber.RandomBetween(0, MathHelper.TwoPi);
        }
		
		public void Update(float time)
		{
			// Velocity is updated before position, so the new velocity moves the particle in the
			// same step. With acceleration (0, 2), velocity (1, 0) and time 1, the velocity
			// becomes (1, 2) and the position moves by (1, 2).
			Velocity += Acceleration * time;
			Position += Velocity * time;
			
			Rotation += RotationSpeed * time;
			
			// Age increases by the same step, and Active reads it.
			TimeSinceStart += time;
		}
	}
}
