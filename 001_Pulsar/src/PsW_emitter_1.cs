/*
 * Particle system that emits from the centre of a 1280x720 screen, with random colours and
 * additive blending.
 */
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pulsar {
	class PsW_emitter_1 : ParticleSystem2D {
		/// <summary>
		/// Centre point (640, 360), used both for the emitter and for the emit position.
		/// </summary>
		Vector2 initPos = new Vector2(1280 / 2, 720 / 2);

		public PsW_emitter_1(SceneGraph thisSceneGraph, int thisLayer)
			: base(thisSceneGraph, thisLayer) {
			//creates a particle emitter
			emitter = new ParticleEmitter2D(this, //the particle system it belongs to
				2, //emitterRate
				initPos);
			emitter.jitter = new Vector2(20, 20);
		}

		/// <summary>
		/// Particles start at a speed of 10 to 15.5 with no acceleration, live 6 to 10, and scale
		/// 0.3 to 0.4.
		/// </summary>
		protected override void InitializeConstants() {
			emitPosition = initPos;
			minInitialSpeed = 10;
			maxInitialSpeed = 15.5f;
			acceleration = 0.0f;
			minLifetime = 6.0f;
			maxLifetime = 10.0f;
			minScale = 0.3f;
			maxScale = 0.4f;
			color = new Color(255, 255, 255, 255);
			minRotationSpeed = -0.2f;
			maxRotationSpeed = 0.2f;
			spriteBlendMode = SpriteBlendMode.Additive;
			useCurveAlpha_1 = false;
		}

		public override void Update(GameTime gameTime) {
			base.Update(gameTime);		
		}

		public override void PickRandomColor() {
			color = KColorMath.RandomColorClamped(0.0f, 240.0f, 0.2f, 0.5f, 0.3f, 0.9f);
		}
	}
}
