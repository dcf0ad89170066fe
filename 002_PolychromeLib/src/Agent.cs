using System;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	// Token: 0x02000096 RID: 150
	public class Agent
	{
		// Token: 0x04000771 RID: 1905
		public Vector2 pos;

		// Token: 0x04000772 RID: 1906
		public float currentSpeed;

		// Token: 0x04000773 RID: 1907
		public float startingSpeed;

		// Token: 0x04000774 RID: 1908
		public float orientation;

		// Token: 0x0600063A RID: 1594 RVA: 0x000268B5 File Offset: 0x00024AB5
		public Agent()
		{
			// Field initialisers run before the constructor body, so pos takes startPos (640,
			// 360). currentSpeed takes startingSpeed, which is still 0 here.
			this.currentSpeed = this.startingSpeed;
			this.pos = this.startPos;
		}

		// Token: 0x0600063B RID: 1595 RVA: 0x000268D4 File Offset: 0x00024AD4
		public virtual void Update()
		{
		}

		// Token: 0x0600063C RID: 1596 RVA: 0x000268D4 File Offset: 0x00024AD4
		public virtual void Update(GameTime gameTime)
		{
		}

		// Token: 0x0600063D RID: 1597 RVA: 0x000268D4 File Offset: 0x00024AD4
		public virtual void ChooseBehavior(GameTime gameTime)
		{
		}

		// Token: 0x0600063E RID: 1598 RVA: 0x000268D8 File Offset: 0x00024AD8
		public virtual void UpdateBehavior(GameTime gameTime)
		{
			// The behaviour runs before movement so it can change orientation or speed for this
			// frame's step.
			this.ChooseBehavior(gameTime);
			if (this.currentBehavior != null)
			{
				this.currentBehavior.Update();
			}
			// orientation is in radians; each call moves currentSpeed units along it, per call
			// rather than per unit of time.
			Vector2 vector = new Vector2((float)Math.Cos((double)this.orientation), (float)Math.Sin((double)this.orientation));
			this.pos += vector * this.currentSpeed;
		}

		// Token: 0x04000775 RID: 1909
		public Behavior currentBehavior;

		// Token: 0x04000776 RID: 1910
		public Rectangle boundingRectangle;

		// Token: 0x04000777 RID: 1911
		public Vector2 startPos = new Vector2(640f, 360f);

		// Token: 0x04000778 RID: 1912
		public float maxSpeed = 0.3f;

		// Token: 0x04000779 RID: 1913
		public float turnSpeed = 0.2f;
	}
}
