/*
 * Particle system settings for a single additive particle at a time, with both particle counts set
 * to 1. It moves slowly (initial speed 0 to 0.07) with no acceleration, lives 9 to 17, scales 1 to
 * 1.5 and spins between -0.5 and 0.5. It also sets the pulsar, visual-effect and single-location
 * flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
	public class PsOneSpot_1 : ParticleSystem2D
	{
		public PsOneSpot_1(SceneGraph thisSceneGraph, int thisLayer) : base(thisSceneGraph, thisLayer)
		{
			
		}

		protected override void InitializeConstants()
		{
			minInitialSpeed = 0;
			maxInitialSpeed = .07f;
			acceleration = 0;

			minLifetime = 9f;
			maxLifetime = 17f;
			minScale = 1f;
			maxScale = 1.5f;

			minNumParticles = 1;
			maxNumParticles = 1;

			color = new Color(255, 255, 255, 255);

			minRotationSpeed = -.5f;
			maxRotationSpeed = .5f;

			// Additive blending adds the particle's colour to what is already drawn, so
			// overlapping spots brighten.
			spriteBlendMode = SpriteBlendMode.Additive;
			isVisFx = true;
			isPulsar = true;
			pulseTime = 1;
			visOneLocation = true;
		}
	}
}
