/*
 * Steers an agent in a random wander that is pulled back toward its start position. Each update
 * may nudge a stored direction, then turns toward it. A second turn toward startPos grows with
 * distance, and the agent is always set to full speed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class WanderBehavior : Behavior
    {
        Vector2 wanderDirection;
        public float returnToOriginStrength = .5f;
        public WanderBehavior(Agent agent)
            : base(agent)
        {
            wanderDirection.X = (float)Math.Cos(agent.orientation);
            wanderDirection.Y = (float)Math.Sin(agent.orientation);
        }

        static Random random = new Random();

        public override void Update()
        {
            // On about one update in five, each axis of the direction is nudged by up to 1, then
            // the vector is normalized so only its angle matters.
            if (random.NextDouble() < 0.2)
            {
                wanderDirection.X += MathHelper.Lerp(-1f, 1f, (float)random.NextDouble());
                wanderDirection.Y += MathHelper.Lerp(-1f, 1f, (float)random.NextDouble());
            }

            if (wanderDirection != Vector2.Zero)
            {
                wanderDirection.Normalize();
            }

            TurnToFace(agent.pos + wanderDirection,
                0.3f * agent.turnSpeed);


            // turn back towards center


            Vector2 center = new Vector2(agent.startPos.X, agent.startPos.Y);
            float distance = Vector2.Distance(center, agent.pos);
            // The pull grows with the square of the distance from startPos relative to the smaller
            // of startPos's coordinates. Example: strength 0.5, distance 50 and d 100 give ratio
            // 0.5 and a turn amount of 0.125 times turnSpeed.
            float d = Math.Min(center.Y, center.X);

            float ratio = distance / d;
            float returnToCenterAmount = returnToOriginStrength * ratio * ratio * agent.turnSpeed;
            TurnToFace(center, returnToCenterAmount);

            agent.currentSpeed = agent.maxSpeed;
        }
    }
}
