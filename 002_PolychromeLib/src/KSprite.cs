using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
	// Token: 0x0200005F RID: 95
	public class KSprite : SceneItem
	{
		// Token: 0x04000486 RID: 1158
		public KTexture textures = new KTexture();

		// Token: 0x04000487 RID: 1159
		public Vector2 pos = new Vector2(200f, 200f);

		// Token: 0x04000488 RID: 1160
		public Vector2 scale = new Vector2(1f, 1f);

		// Token: 0x04000489 RID: 1161
		public Color tint = Color.White;

		// Token: 0x0400048A RID: 1162
		public Vector2 origin = new Vector2(0f, 0f);

		// Token: 0x0400048B RID: 1163
		public float rotation;

		// Token: 0x0400048C RID: 1164
		public Agent agent;

		// Token: 0x0400048D RID: 1165
		private float fadeAlpha;

		// Token: 0x0400048E RID: 1166
		protected bool fadeInProgress;

		// Token: 0x0400048F RID: 1167
		protected float fadeStartingValue;

		// Token: 0x04000490 RID: 1168
		protected float fadeChangeAmount;

		// Token: 0x04000491 RID: 1169
		protected float fadeDuration;

		// Token: 0x04000492 RID: 1170
		protected float fadeTimeElapsed;

		// Token: 0x04000493 RID: 1171
		protected bool invisAfterFade;

		// Token: 0x04000494 RID: 1172
		public bool debugDrawBoundingRectangle;

		// Token: 0x04000495 RID: 1173
		private float boundingBorder = 1.4f;

		// Token: 0x060004C2 RID: 1218 RVA: 0x0001E236 File Offset: 0x0001C436
		public KSprite(SceneGraph thisSceneGraph, int thisLayer) : base(thisSceneGraph, thisLayer)
		{
			// Occlusion is on by default, so Update moves boundsCurrent with pos every frame.
			this.usesOcclusion = true;
		}

		// Token: 0x060004C3 RID: 1219 RVA: 0x0001E246 File Offset: 0x0001C446
		public void CenterOrigin()
		{
			if (this.textures.diffuse != null)
			{
				// Integer division: a 65-pixel-wide texture gets origin X 32.
				this.origin.X = (float)(this.textures.diffuse.Width / 2);
				this.origin.Y = (float)(this.textures.diffuse.Height / 2);
				// boundsCurrent is seeded from boundingRect here; Update then offsets it by pos.
				this.ComputeBounds();
				this.boundsCurrent = this.boundingRect;
			}
		}

		// Token: 0x060004C4 RID: 1220 RVA: 0x0001E284 File Offset: 0x0001C484
		public void ComputeBounds()
		{
			// Needs textures.diffuse to be set. The box is enlarged by boundingBorder and centred
			// on the origin: 100 px at scale 1 gives width 140 and X -70.
			int curWidth = (int)((float)this.textures.diffuse.Width * this.scale.X * this.boundingBorder);
			int curHeight = (int)((float)this.textures.diffuse.Height * this.scale.Y * this.boundingBorder);
			int curX = -(curWidth / 2);
			int curY = -(curHeight / 2);
			this.boundingRect = new Rectangle(curX, curY, curWidth, curHeight);
		}

		// Token: 0x060004C5 RID: 1221 RVA: 0x0001E2F0 File Offset: 0x0001C4F0
		public void OriginCenterBottom()
		{
			if (this.textures.diffuse != null)
			{
				this.origin.X = (float)(this.textures.diffuse.Width / 2);
				this.origin.Y = (float)this.textures.diffuse.Height;
			}
		}

		// Token: 0x060004C6 RID: 1222 RVA: 0x0001E340 File Offset: 0x0001C540
		public void InitBounds()
		{
			// Here the box is 1.5 times the texture and offset by 1.5 times the origin, then
			// scaled on each axis, unlike ComputeBounds' fixed centring.
			this.boundingRect = new Rectangle(-(int)(this.origin.X * 1.5), -(int)(this.origin.Y * 1.5), (int)((double)this.textures.diffuse.Width * 1.5), (int)((double)this.textures.diffuse.Height * 1.5));
			this.boundingRect.X = (int)((float)this.boundingRect.X * this.scale.X);
			this.boundingRect.Y = (int)((float)this.boundingRect.Y * this.scale.Y);
			this.boundingRect.Width = (int)((float)this.boundingRect.Width * this.scale.X);
			this.boundingRect.Height = (int)((float)this.boundingRect.Height * this.scale.Y);
			this.boundsCurrent = this.boundingRect;
		}

		// Token: 0x060004C7 RID: 1223 RVA: 0x0001E44D File Offset: 0x0001C64D
		public override void Update(GameTime thisGameTime)
		{
			base.Update(thisGameTime);
			if (this.usesOcclusion)
			{
				this.boundsCurrent.X = this.boundingRect.X + (int)this.pos.X;
				this.boundsCurrent.Y = this.boundingRect.Y + (int)this.pos.Y;
			}
			if (this.fadeInProgress)
			{
				this.UpdateFade(thisGameTime);
			}
		}

		// Token: 0x060004C8 RID: 1224 RVA: 0x0001E48C File Offset: 0x0001C68C
		public void Fade(float value1, float value2, float duration)
		{
			// Alpha values are 0 to 1 and are written into tint.A as bytes; the duration is in
			// milliseconds.
			this.fadeInProgress = true;
			this.invisAfterFade = false;
			this.fadeAlpha = value1;
			this.fadeStartingValue = value1;
			this.fadeChangeAmount = value2 - value1;
			this.fadeDuration = duration;
			this.fadeTimeElapsed = 0f;
		}

		// Token: 0x060004C9 RID: 1225 RVA: 0x0001E4BE File Offset: 0x0001C6BE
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

		// Token: 0x060004CA RID: 1226 RVA: 0x0001E4F8 File Offset: 0x0001C6F8
		public void UpdateFade(GameTime gametime)
		{
			this.fadeTimeElapsed += (float)gametime.ElapsedGameTime.TotalMilliseconds;
			this.fadeAlpha = this.fadeStartingValue + this.fadeChangeAmount * (this.fadeTimeElapsed / this.fadeDuration);
			this.tint.A = (byte)(this.fadeAlpha * 255f);
			if (this.fadeTimeElapsed >= this.fadeDuration)
			{
				// Snaps to the exact end value so rounding or overshoot on the last frame does not
				// leave alpha past the target.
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

		// Token: 0x060004CB RID: 1227 RVA: 0x0001E5D0 File Offset: 0x0001C7D0
		public void CancelFade()
		{
			// Alpha stays where it stopped; a later Fade clears invisAfterFade.
			this.fadeInProgress = false;
		}
	}
}
