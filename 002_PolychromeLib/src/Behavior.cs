using Microsoft.Xna.Framework;
using System;

namespace PolychromeLib
{
    /// <summary>
    /// Base class for AI behaviors.
    /// </summary>
    public abstract class Behavior
    {
        /// <summary>
        /// Reference to the agent that's running this instance of
        /// the behavior.
        /// </summary>
        public Agent agent;

        /// <summary>
        /// TurnToFace reads and writes through agent, so it must be set.
        /// </summary>
        protected Behavior(Agent thisAgent)
        {
            agent = thisAgent;
        }

        /// <summary>
        /// Virtual Update method; here so we don't need to define Update if there
        /// is no per-frame action.
        /// </summary>
        public virtual void Update() {        }

        /// <summary>
        /// Virtual Update method; here so we don't need to define Update if there
        /// is no per-frame action.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        public virtual void Update(Rectangle rectangle) { }

        /// <summary>
        /// Sets the agent's orientation so that it's facing the desired position.
        /// </summary>
        /// <param name="facePosition">The point to face.</param>
        /// <param name="turnSpeed">Maximum amount of turning, in radians.</param>
        public void TurnToFace(Vector2 facePosition, float turnSpeed)
        {
            float deltaX = facePosition.X - agent.pos.X;
            float deltaY = facePosition.Y - agent.pos.Y;

            // The difference is wrapped before clamping so the agent turns the short way. For
            // example, facing 3.0 and wanting -3.0 gives -6.0, which wraps to about 0.28.
            float desiredOrientation = (float)Math.Atan2(deltaY, deltaX);
            float additionalOrientation =
                WrapAngle(desiredOrientation - agent.orientation);
            additionalOrientation =
                MathHelper.Clamp(additionalOrientation, -turnSpeed, turnSpeed);
            // Wrapped again so the stored orientation stays between -pi and pi.
            agent.orientation =
                WrapAngle(agent.orientation + additionalOrientation);
        }

        /// <summary>
        /// Wrap an angle so that it's between -PI and PI.  Useful for when you need to
        /// invert an angle and get the angle on the other side of the unit circle.
        /// </summary>
        /// <param name="radians">Initial angle.</param>
        /// <returns>Wrapped angle.</returns>
        public static float WrapAngle(float radians)
        {
            // The loops also handle angles several turns out. Exactly -pi or pi is returned
            // unchanged.
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }
    }
}
