/*
 * A base mover with position, speed and heading angle; UpdateBehavior runs whatever behavior
 * ChooseBehavior sets, then steps the position along the heading.
 */
using System;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	public class Agent
	{
		public Vector2 pos;

		public float currentSpeed;

		public float startingSpeed;

		public float orientation;

		public Agent()
		{
			this.currentSpeed = this.startingSpeed;
			// Field initializers run before this body, so pos starts at startPos, (640, 360).
			this.pos = this.startPos;
		}

		public virtual void Update()
		{
		}

		public virtual void Update(GameTime gameTime)
		{
		}

		public virtual void ChooseBehavior(GameTime gameTime)
		{
		}

		public virtual void UpdateBehavior(GameTime gameTime)
		{
			this.ChooseBehavior(gameTime);
			if (this.currentBehavior != null)
			{
				this.currentBehavior.Update();
			}
			// Orientation is in radians; orientation 0 at speed 2 adds 2 to pos.X per call.
			Vector2 heading = new Vector2((float)Math.Cos(this.orientation), (float)Math.Sin(this.orientation));
			this.pos += heading * this.currentSpeed;
		}

		public Behavior currentBehavior;

		public Rectangle boundingRectangle;

		public Vector2 startPos = new Vector2(640f, 360f);

		public float maxSpeed = 0.3f;

		public float turnSpeed = 0.2f;
	}
}
