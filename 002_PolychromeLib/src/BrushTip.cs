/*
 * A wandering brush tip: each Update moves it through its wander behavior, then jitters its drawn
 * scale, texture rotation and position offset, in that order, for each jitter that is switched on.
 * Scale eases toward a randomly picked target, while rotation and offset are re-rolled on every
 * call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PolychromeLib
{
	public class BrushTip : Agent
	{
		public BrushTip()
		{
			this.maxSpeed = 12f;
			// scaleBase is already 1 from its initializer, so scale starts at 1.
			this.scale = this.scaleBase;
		}

		public virtual void InitializeVariables()
		{
		}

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

		public override void UpdateBehavior(GameTime gameTime)
		{
			this.ChooseBehavior(gameTime);
			if (this.currentBehavior != null)
			{
				this.currentBehavior.Update();
			}
			Vector2 heading = new Vector2((float)Math.Cos(this.orientation), (float)Math.Sin(this.orientation));
			this.pos += heading * this.currentSpeed;
		}

		public override void ChooseBehavior(GameTime gameTime)
		{
			// The behavior is created once and kept across frames; a new WanderBehavior replaces
			// it only when another behavior, or none, is set.
			if (!(this.currentBehavior is WanderBehavior))
			{
				this.currentBehavior = new WanderBehavior(this);
			}
		}

		public void UpdateScaleJitter()
		{
			if (RandomNumber.PercentChance(this.percentChanceOfNewScale))
			{
				this.scaleIsChanging = true;
				// With the defaults the target is 0.8 plus RandomBetween(0, 0.4), centered on
				// scaleBase.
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
			float tempDistToScaleTarget = this.scale - this.scaleTarget;
			if (tempDistToScaleTarget < 0f)
			{
				tempDistToScaleTarget *= -1f;
			}
			// Snaps once within one step: from 1 toward 0.87 at rate 0.05, scale goes 0.95, then
			// 0.90, then snaps to 0.87 and stops changing.
			if (tempDistToScaleTarget <= this.scaleChangeRate)
			{
				this.scale = this.scaleTarget;
				this.scaleIsChanging = false;
			}
		}

		public void UpdateRotationJitter()
		{
			// 6.28 is about two pi, a full turn in radians.
			this.texOrientation = RandomNumber.RandomBetween(0f, 6.28f);
		}

		public void UpdatePositionJitter()
		{
			// Each axis gets an offset centered on zero: RandomBetween(0, 40) minus 20 with the
			// default amount.
			this.positionJitterOffset = new Vector2(RandomNumber.RandomBetween(0f, this.positionJitterAmount) - this.positionJitterAmount / 2f, RandomNumber.RandomBetween(0f, this.positionJitterAmount) - this.positionJitterAmount / 2f);
		}

		public float scale;

		public float texOrientation;

		public float scaleBase = 1f;

		public bool useScaleJitter;

		public float scaleJitter = 0.4f;

		private float scaleTarget = 1f;

		public float scaleChangeRate = 0.05f;

		public float percentChanceOfNewScale = 30f;

		private bool scaleIsChanging;

		public bool usePositionJitter;

		public Vector2 positionJitterOffset;

		public float positionJitterAmount = 40f;

		public bool useRotationJitter;

		public Texture2D texture;
	}
}
