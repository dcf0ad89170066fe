/*
 * An agent that starts at (640, 360) at full speed 3 and, on each Update, runs the base agent
 * update and then its wander behavior.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class AgentWanders : Agent
    {
		
		public AgentWanders() : base()
		{
			currentBehavior = new WanderBehavior(this);

			startPos = new Vector2(640, 360);
			maxSpeed = 3;
			currentSpeed = maxSpeed;
		}
		
		public override void Update(GameTime gameTime)
		{
			base.Update();
			
			UpdateBehavior(gameTime);

		}
    }
}
