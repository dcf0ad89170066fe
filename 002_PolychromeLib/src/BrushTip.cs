using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PolychromeLib
{
	// Token: 0x0200008F RID: 143
	public class BrushTip : Agent
	{
		// Token: 0x06000595 RID: 1429 RVA: 0x000235B9 File Offset: 0x000217B9
		public BrushTip()
		{
			// Runs after the base constructor, so this overrides Agent's maxSpeed of 0.3.
			this.maxSpeed = 12f;
			this.scale = this.scaleBase;
		}

		// Token: 0x06000596 RID: 1430 RVA: 0x000029AE File Offset: 0x00000BAE
		public virtual void InitializeVariables()
		{
		}

		// Token: 0x06000597 RID: 1431 RVA: 0x000235D8 File Offset: 0x000217D8
		public override void Update(GameTime gameTime)
		{
			this.UpdateBehavior(gameTime);
			if (this.useScaleJitter)
			{
				this.UpdateScaleJitter();
			}
			if (this.useRotationJitter)
			{
				this.UpdateRotationJitter();
			}
			if (this.usePositionJitter)
			{
				this.UpdatePositionJitter();
			}
		}

		// Token: 0x06000598 RID: 1432 RVA: 0x00023610 File Offset: 0x00021810
		public override void UpdateBehavior(GameTime gameTime)
		{
			this.ChooseBehavior(gameTime);
			if (this.currentBehavior != null)
			{
				this.currentBehavior.Update();
			}
			Vector2 vector = new Vector2((float)Math.Cos((double)this.orientation), (float)Math.Sin((double)this.orientation));
			this.pos += vector * this.currentSpeed;
		}

		// Token: 0x06000599 RID: 1433 RVA: 0x00023668 File Offset: 0x00021868
		public override void ChooseBehavior(GameTime gameTime)
		{
			// A WanderBehavior is created only once, so its state carries over between frames.
			if (!(this.currentBehavior is WanderBehavior))
			{
				this.currentBehavior = new WanderBehavior(this);
			}
		}

		// Token: 0x0600059A RID: 1434 RVA: 0x00023680 File Offset: 0x00021880
		public void UpdateScaleJitter()
		{
			if (RandomNumber.PercentChance(this.percentChanceOfNewScale))
			{
				this.scaleIsChanging = true;
				// The target is uniform within ±scaleJitter/2 of scaleBase: base 1 and jitter 0.4
				// give 0.8 to 1.2. A new target can replace the old one before it is reached.
				this.scaleTarget = this.scaleBase - this.scaleJitter / 2f + RandomNumber.RandomBetween(0f, this.scaleJitter);
			}
			if (this.scaleIsChanging)
			{
				if (this.scaleTarget > this.scale)
				{
					this.scale += this.scaleChangeRate;
				}
				else
				{
					this.scale -= this.scaleChangeRate;
				}
			}
			// Within one step of the target it snaps there, so the fixed rate never oscillates
			// past it.
			float tempDistToScaleTarget = this.scale - this.scaleTarget;
			if (tempDistToScaleTarget < 0f)
			{
				tempDistToScaleTarget *= -1f;
			}
			if (tempDistToScaleTarget <= this.scaleChangeRate)
			{
				this.scale = this.scaleTarget;
				this.scaleIsChanging = false;
			}
		}

		// Token: 0x0600059B RID: 1435 RVA: 0x00023748 File Offset: 0x00021948
		public void UpdateRotationJitter()
		{
			// Picks a fresh random angle every frame rather than drifting.
			this.texOrientation = RandomNumber.RandomBetween(0f, 6.28f);
		}

		// Token: 0x0600059C RID: 1436 RVA: 0x00023760 File Offset: 0x00021960
		public void UpdatePositionJitter()
		{
			// Each axis is uniform in ±positionJitterAmount/2, so 40 gives -20 to 20 pixels.
			this.positionJitterOffset = new Vector2(RandomNumber.RandomBetween(0f, this.positionJitterAmount) - this.positionJitterAmount / 2f, RandomNumber.RandomBetween(0f, this.positionJitterAmount) - this.positionJitterAmount / 2f);
		}

		// Token: 0x04000711 RID: 1809
		public float scale;

		// Token: 0x04000712 RID: 1810
		public float texOrientation;

		// Token: 0x04000713 RID: 1811
		public float scaleBase = 1f;

		// Token: 0x04000714 RID: 1812
		public bool useScaleJitter;

		// Token: 0x04000715 RID: 1813
		public float scaleJitter = 0.4f;

		// Token: 0x04000716 RID: 1814
		private float scaleTarget = 1f;

		// Token: 0x04000717 RID: 1815
		public float scaleChangeRate = 0.05f;

		// Token: 0x04000718 RID: 1816
		public float percentChanceOfNewScale = 30f;

		// Token: 0x04000719 RID: 1817
		private bool scaleIsChanging;

		// Token: 0x0400071A RID: 1818
		public bool usePositionJitter;

		// Token: 0x0400071B RID: 1819
		public Vector2 positionJitterOffset;

		// Token: 0x0400071C RID: 1820
		public float positionJitterAmount = 40f;

		// Token: 0x0400071D RID: 1821
		public bool useRotationJitter;

		// Token: 0x0400071E RID: 1822
		public Texture2D texture;
	}
}
