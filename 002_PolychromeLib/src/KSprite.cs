/*
 * A scene item that carries a sprite's texture, placement, tint and occlusion bounds, and runs
 * timed alpha fades on its tint. The bounds rectangle is built relative to the sprite by
 * CenterOrigin, ComputeBounds or InitBounds once a diffuse texture is set, and each Update shifts
 * a copy of it to the current position. Fade or FadeOut arms a fade, and Update advances it every
 * frame until it reaches its end value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
	public class KSprite : SceneItem
	{
		public KTexture textures = new KTexture();

		public Vector2 pos = new Vector2(200f, 200f);

		public Vector2 scale = new Vector2(1f, 1f);

		public Color tint = Color.White;

		public Vector2 origin = new Vector2(0f, 0f);

		public float rotation;

		public Agent agent;

		private float fadeAlpha;

		protected bool fadeInProgress;

		protected float fadeStartingValue;

		protected float fadeChangeAmount;

		protected float fadeDuration;

		protected float fadeTimeElapsed;

		protected bool invisAfterFade;

		public bool debugDrawBoundingRectangle;

		private float boundingBorder = 1.4f;

		public KSprite(SceneGraph thisSceneGraph, int thisLayer) : base(thisSceneGraph, thisLayer)
		{
			this.usesOcclusion = true;
		}

		public void CenterOrigin()
		{
			if (this.textures.diffuse != null)
			{
				// Integer division: a 101-pixel-wide texture gets origin X 50.
				this.origin.X = this.textures.diffuse.Width / 2;
				this.origin.Y = this.textures.diffuse.Height / 2;
				this.ComputeBounds();
				this.boundsCurrent = this.boundingRect;
			}
		}

		public void ComputeBounds()
		{
			// Bounds are 1.4 times the scaled texture, centered on the position: a 100 by 60
			// texture at scale 1 gives a 140 by 84 rect at (-70, -42).
			int curWidth = (int)(this.textures.diffuse.Width * this.scale.X * this.boundingBorder);
			int curHeight = (int)(this.textures.diffuse.Height * this.scale.Y * this.boundingBorder);
			int curX = -(curWidth / 2);
			int curY = -(curHeight / 2);
			this.boundingRect = new Rectangle(curX, curY, curWidth, curHeight);
		}

		public void OriginCenterBottom()
		{
			if (this.textures.diffuse != null)
			{
				this.origin.X = this.textures.diffuse.Width / 2;
				this.origin.Y = this.textures.diffuse.Height;
			}
		}

		public void InitBounds()
		{
			// Offsets come from the origin and size from the texture, both times 1.5, then scaled:
			// origin (50, 30) on a 100 by 60 texture at scale 2 gives (-150, -90, 300, 180).
			this.boundingRect = new Rectangle(-(int)(this.origin.X * 1.5), -(int)(this.origin.Y * 1.5), (int)(this.textures.diffuse.Width * 1.5), (int)(this.textures.diffuse.Height * 1.5));
			this.boundingRect.X = (int)(this.boundingRect.X * this.scale.X);
			this.boundingRect.Y = (int)(this.boundingRect.Y * this.scale.Y);
			this.boundingRect.Width = (int)(this.boundingRect.Width * this.scale.X);
			this.boundingRect.Height = (int)(this.boundingRect.Height * this.scale.Y);
			this.boundsCurrent = this.boundingRect;
		}

		public override void Update(GameTime thisGameTime)
		{
			base.Update(thisGameTime);
			if (this.usesOcclusion)
			{
				// Only X and Y move; width and height stay as copied by CenterOrigin or
				// InitBounds.
				this.boundsCurrent.X = this.boundingRect.X + (int)this.pos.X;
				this.boundsCurrent.Y = this.boundingRect.Y + (int)this.pos.Y;
			}
			if (this.fadeInProgress)
			{
				this.UpdateFade(thisGameTime);
			}
		}

		public void Fade(float value1, float value2, float duration)
		{
			this.fadeInProgress = true;
			this.invisAfterFade = false;
			this.fadeAlpha = value1;
			this.fadeStartingValue = value1;
			// Values are alpha fractions from 0 to 1; the tint is not touched until the next
			// UpdateFade.
			this.fadeChangeAmount = value2 - value1;
			this.fadeDuration = duration;
			this.fadeTimeElapsed = 0f;
		}

		public void FadeOut(float duration)
		{
			this.fadeInProgress = true;
			this.invisAfterFade = true;
			// Fades from the tint's current alpha to zero and hides the sprite when done.
			this.fadeStartingValue = this.tint.A / 255f;
			this.fadeChangeAmount = -this.fadeStartingValue;
			this.fadeDuration = duration;
			this.fadeTimeElapsed = 0f;
		}

		public void UpdateFade(GameTime gametime)
		{
			this.fadeTimeElapsed += (float)gametime.ElapsedGameTime.TotalMilliseconds;
			// Linear in milliseconds: Fade(0, 1, 1000) after 250 ms gives alpha 0.25, so tint.A
			// becomes 63.
			this.fadeAlpha = this.fadeStartingValue + this.fadeChangeAmount * (this.fadeTimeElapsed / this.fadeDuration);
			this.tint.A = (byte)(this.fadeAlpha * 255f);
			if (this.fadeTimeElapsed >= this.fadeDuration)
			{
				// Elapsed time can overshoot the duration, so the end value is written exactly.
				this.fadeAlpha = this.fadeStartingValue + this.fadeChangeAmount;
				this.tint.A = (byte)(this.fadeAlpha * 255f);
				this.fadeInProgress = false;
				this.fadeTimeElapsed = 0f;
				if (this.invisAfterFade)
				{
					this.visible = false;
				}
				this.invisAfterFade = false;
			}
		}

		public void CancelFade()
		{
			// Alpha stays where it stopped; a later Fade clears invisAfterFade.
			this.fadeInProgress = false;
		}
	}
}
