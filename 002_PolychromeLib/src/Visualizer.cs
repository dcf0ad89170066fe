/*
 * A music-driven background visualizer that owns eleven particle patches and shows one at a time.
 * Construction builds and tunes every patch, then switches to a random one. Each Update may switch
 * patch at a bar start and eases the background color toward the active patch's first color over
 * the transition time; Draw clears the screen to that color. The Accent methods and HueShift act
 * on whichever patch is current, so they follow each switch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
namespace PolychromeLib
{
	public class Visualizer
	{
		private SceneGraph sceneGraph;

		private ContentManager content;

		private AudioManager audioManager;

		private Vector2 screenSize = new Vector2(1280f, 720f);

		/// <summary>
		/// Filled by InitPatches; its length is the range ChangePatch picks from.
		/// </summary>
		private VisPatch[] patches;

		public List<ParticleSystem2D> fx2D = new List<ParticleSystem2D>();

		private Color bkColor = Color.Black;

		/// <summary>
		/// Background color when the last switch began, the start point of the fade.
		/// </summary>
		private Color oldColor;

		private bool transitionInProgress;

		/// <summary>
		/// Fraction of the fade done, transitionTime divided by transitionDuration.
		/// </summary>
		private float transitionCompleted;

		/// <summary>
		/// Fade length, in the same unit as the elapsed time passed to Update.
		/// </summary>
		private float transitionDuration = 3000f;

		private float transitionTime;

		/// <summary>
		/// Index into patches; zero until the first ChangePatch.
		/// </summary>
		private int currentPatch;

		private GraphicsDevice graphicsDevice;

		public Visualizer(SceneGraph thisSceneGraph, AudioManager thisAudioManager, ContentManager thisContent, GraphicsDevice thisGraphicsDevice)
		{
			// Constructor order matters: patches must exist before ChangePatch reads
			// patches[currentPatch], so InitPatches runs first.
			this.sceneGraph = thisSceneGraph;
			this.audioManager = thisAudioManager;
			this.content = thisContent;
			this.graphicsDevice = thisGraphicsDevice;
			// Clears the screen to black at once, before any patch is set up.
			this.graphicsDevice.Clear(Color.Black);
			this.InitPatches();
			this.ChangePatch();
		}

		private void InitPatches()
		{
			// Eleven slots, one per patch set below; every slot is filled before any patch is
			// read.
			this.patches = new VisPatch[11];
			// One accent system on layer 10 is shared as accent2 by every patch, so
			// AccentSecondary always feeds it and color changes to it persist across switches.
			PsAccent_1 accent = new PsAccent_1(this.sceneGraph, 10);
			accent.Initialize();
			// Its ranges are set after Initialize, so these values are the ones in place when
			// setup ends.
			accent.minLifetime = 0.5f;
			accent.maxLifetime = 1.2f;
			accent.minRotationSpeed = 0f;
			accent.maxRotationSpeed = 0.5f;
			accent.minScale = 1.5f;
			accent.maxScale = 2.5f;
			accent.useCurveAlpha_1 = false;
			// ContentManager caches by asset name, so the flare_2 texture loaded for each patch
			// below is one shared instance.
			accent.texture = this.content.Load<Texture2D>("Textures/Particles/sparkle_1");
			VisPatch spiral_2 = new VisPatch("spiral_2");
			// Each patch follows the same order: add its main system, set colors, textures and its
			// own accent system on layer 2, attach the shared accent, Initialize, then tune the
			// main system's ranges.
			spiral_2.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			// colors[0] is the background the fade heads for; colors[2] is the color HueShift
			// rotates.
			spiral_2.colors[0] = new Color(25, 0, 13);
			spiral_2.colors[1] = Color.Red;
			spiral_2.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/spiral_2");
			spiral_2.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			spiral_2.colors[2] = Color.Orange;
			spiral_2.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			spiral_2.accent2 = accent;
			spiral_2.Initialize();
			// Ranges written after Initialize are the final values for this patch.
			spiral_2.partSys2Ds[0].minScale = 1.8f;
			spiral_2.partSys2Ds[0].maxScale = 2.5f;
			spiral_2.partSys2Ds[0].minNumParticles = 1;
			spiral_2.partSys2Ds[0].maxNumParticles = 1;
			this.patches[0] = spiral_2;
			VisPatch diff = new VisPatch("PsFullScreen_1_test");
			diff.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			diff.colors[0] = new Color(25, 0, 8);
			diff.colors[1] = Color.DarkBlue;
			diff.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/circle_rim");
			diff.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			diff.colors[2] = Color.LightBlue;
			diff.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			diff.accent2 = accent;
			diff.Initialize();
			diff.partSys2Ds[0].minNumParticles = 2;
			diff.partSys2Ds[0].maxNumParticles = 5;
			diff.partSys2Ds[0].minScale = 0.2f;
			diff.partSys2Ds[0].maxScale = 0.3f;
			this.patches[1] = diff;
			VisPatch wavy_1 = new VisPatch("wavy_1");
			wavy_1.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			wavy_1.colors[0] = new Color(25, 0, 13);
			wavy_1.colors[1] = Color.DarkRed;
			wavy_1.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/wavy_1");
			wavy_1.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			wavy_1.colors[2] = Color.Orange;
			wavy_1.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			wavy_1.accent2 = accent;
			wavy_1.Initialize();
			wavy_1.partSys2Ds[0].minScale = 1f;
			wavy_1.partSys2Ds[0].maxScale = 1.7f;
			wavy_1.partSys2Ds[0].minNumParticles = 1;
			wavy_1.partSys2Ds[0].maxNumParticles = 1;
			this.patches[2] = wavy_1;
			VisPatch spiraly_1 = new VisPatch("spiraly_1");
			spiraly_1.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			spiraly_1.colors[0] = new Color(7, 16, 0);
			spiraly_1.colors[1] = new Color(50, 30, 0);
			spiraly_1.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/spiral_1");
			spiraly_1.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			spiraly_1.colors[2] = Color.Yellow;
			spiraly_1.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			spiraly_1.accent2 = accent;
			spiraly_1.Initialize();
			spiraly_1.partSys2Ds[0].minNumParticles = 1;
			spiraly_1.partSys2Ds[0].maxNumParticles = 1;
			spiraly_1.partSys2Ds[0].minRotationSpeed = -0.2f;
			spiraly_1.partSys2Ds[0].maxRotationSpeed = 0.2f;
			spiraly_1.partSys2Ds[0].minScale = 0.5f;
			spiraly_1.partSys2Ds[0].maxScale = 1f;
			this.patches[3] = spiraly_1;
			VisPatch cent = new VisPatch("flareCentral_1");
			// This patch uses a single-spot system instead of the full-screen one and is the only
			// one to set startingScale.
			cent.AddPartSys2D(new PsOneSpot_1(this.sceneGraph, 2));
			cent.colors[0] = new Color(20, 0, 36);
			cent.colors[1] = new Color(70, 60, 80);
			cent.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/flare_1");
			cent.accent2 = accent;
			cent.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			cent.colors[2] = Color.LightBlue;
			cent.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			cent.Initialize();
			cent.partSys2Ds[0].minRotationSpeed = -0.15f;
			cent.partSys2Ds[0].maxRotationSpeed = 0.15f;
			cent.partSys2Ds[0].startingScale = 1.5f;
			cent.partSys2Ds[0].minScale = 1.5f;
			cent.partSys2Ds[0].maxScale = 1.7f;
			this.patches[4] = cent;
			VisPatch wavy_2 = new VisPatch("wavy_2");
			wavy_2.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			wavy_2.colors[0] = new Color(25, 0, 13);
			wavy_2.colors[1] = Color.Red;
			wavy_2.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/wavy_2");
			wavy_2.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			wavy_2.colors[2] = Color.Orange;
			wavy_2.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			wavy_2.accent2 = accent;
			wavy_2.Initialize();
			wavy_2.partSys2Ds[0].minScale = 1.8f;
			wavy_2.partSys2Ds[0].maxScale = 2.5f;
			wavy_2.partSys2Ds[0].minNumParticles = 1;
			wavy_2.partSys2Ds[0].maxNumParticles = 1;
			this.patches[5] = wavy_2;
			VisPatch wavy_3 = new VisPatch("wavy_3");
			wavy_3.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			wavy_3.colors[0] = new Color(25, 0, 13);
			wavy_3.colors[1] = Color.Blue;
			wavy_3.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/wavy_3");
			wavy_3.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			wavy_3.colors[2] = Color.Orange;
			wavy_3.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			wavy_3.accent2 = accent;
			wavy_3.Initialize();
			wavy_3.partSys2Ds[0].minRotationSpeed = -0.02f;
			wavy_3.partSys2Ds[0].maxRotationSpeed = 0.02f;
			wavy_3.partSys2Ds[0].minScale = 1.8f;
			wavy_3.partSys2Ds[0].maxScale = 2.8f;
			wavy_3.partSys2Ds[0].minNumParticles = 1;
			wavy_3.partSys2Ds[0].maxNumParticles = 1;
			this.patches[6] = wavy_3;
			VisPatch diamonds_1 = new VisPatch("diamonds_1");
			diamonds_1.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			diamonds_1.colors[0] = new Color(25, 0, 13);
			diamonds_1.colors[1] = Color.Blue;
			diamonds_1.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/diamonds_1");
			diamonds_1.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			diamonds_1.colors[2] = Color.Orange;
			diamonds_1.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			diamonds_1.accent2 = accent;
			diamonds_1.Initialize();
			diamonds_1.partSys2Ds[0].minRotationSpeed = -0.12f;
			diamonds_1.partSys2Ds[0].maxRotationSpeed = 0.12f;
			diamonds_1.partSys2Ds[0].minScale = 1f;
			diamonds_1.partSys2Ds[0].maxScale = 1.3f;
			diamonds_1.partSys2Ds[0].minNumParticles = 2;
			diamonds_1.partSys2Ds[0].maxNumParticles = 4;
			this.patches[7] = diamonds_1;
			VisPatch squigleCoin_1 = new VisPatch("squigleCoin_1");
			squigleCoin_1.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			squigleCoin_1.colors[0] = new Color(25, 0, 13);
			squigleCoin_1.colors[1] = Color.Blue;
			squigleCoin_1.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/squigleCoin_1");
			squigleCoin_1.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			squigleCoin_1.colors[2] = Color.Orange;
			squigleCoin_1.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			squigleCoin_1.accent2 = accent;
			squigleCoin_1.Initialize();
			squigleCoin_1.partSys2Ds[0].minRotationSpeed = -0.12f;
			squigleCoin_1.partSys2Ds[0].maxRotationSpeed = 0.12f;
			squigleCoin_1.partSys2Ds[0].minScale = 1f;
			squigleCoin_1.partSys2Ds[0].maxScale = 1f;
			squigleCoin_1.partSys2Ds[0].minNumParticles = 1;
			squigleCoin_1.partSys2Ds[0].maxNumParticles = 1;
			this.patches[8] = squigleCoin_1;
			VisPatch tieDie_1 = new VisPatch("tieDie_1");
			tieDie_1.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			tieDie_1.colors[0] = new Color(25, 0, 13);
			tieDie_1.colors[1] = Color.Blue;
			tieDie_1.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/tieDie_1");
			tieDie_1.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			tieDie_1.colors[2] = Color.Orange;
			tieDie_1.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			tieDie_1.accent2 = accent;
			tieDie_1.Initialize();
			tieDie_1.partSys2Ds[0].minRotationSpeed = -0.12f;
			tieDie_1.partSys2Ds[0].maxRotationSpeed = 0.12f;
			tieDie_1.partSys2Ds[0].minScale = 1f;
			tieDie_1.partSys2Ds[0].maxScale = 1.5f;
			tieDie_1.partSys2Ds[0].minNumParticles = 1;
			tieDie_1.partSys2Ds[0].maxNumParticles = 2;
			this.patches[9] = tieDie_1;
			// Reuses the diamonds_1 texture with faster spin and larger scale than patch 7.
			VisPatch diamonds_1b = new VisPatch("diamonds_1b");
			diamonds_1b.AddPartSys2D(new PsFullScreen_1(this.sceneGraph, 2));
			diamonds_1b.colors[0] = new Color(25, 0, 13);
			diamonds_1b.colors[1] = Color.Blue;
			diamonds_1b.partSys2Ds[0].texture = this.content.Load<Texture2D>("Textures/Particles/diamonds_1");
			diamonds_1b.partSys2DAccent = new PsAccent_1(this.sceneGraph, 2);
			diamonds_1b.colors[2] = Color.Orange;
			diamonds_1b.partSys2DAccent.texture = this.content.Load<Texture2D>("Textures/Particles/flare_2");
			diamonds_1b.accent2 = accent;
			diamonds_1b.Initialize();
			diamonds_1b.partSys2Ds[0].minRotationSpeed = -0.32f;
			diamonds_1b.partSys2Ds[0].maxRotationSpeed = 0.32f;
			diamonds_1b.partSys2Ds[0].minScale = 1.4f;
			diamonds_1b.partSys2Ds[0].maxScale = 1.9f;
			diamonds_1b.partSys2Ds[0].minNumParticles = 2;
			diamonds_1b.partSys2Ds[0].maxNumParticles = 4;
			this.patches[10] = diamonds_1b;
			// currentPatch is still 0 here, so patch 0 is activated; the constructor's ChangePatch
			// then deactivates it and picks a random one.
			this.patches[this.currentPatch].Activate();
		}

		public void Update(double elapsedTimeLastFrame)
		{
			// Bar changes run before the fade step, so a switch made here starts its fade in this
			// same frame.
			if (MusicTimer.startOfBar)
			{
				this.ProcessStartOfBar();
			}
			if (this.transitionInProgress)
			{
				this.transitionTime += (float)elapsedTimeLastFrame;
				// Example: 1500 into a 3000 fade gives 0.5, so the background sits halfway between
				// oldColor and the target.
				this.transitionCompleted = this.transitionTime / this.transitionDuration;
				// The target is read from the current patch each frame, so a switch mid-fade
				// retargets it.
				this.bkColor = Color.Lerp(this.oldColor, this.patches[this.currentPatch].colors[0], this.transitionCompleted);
				if (this.transitionTime >= this.transitionDuration)
				{
					// Resetting the counters here lets the next ChangePatch start from zero; the
					// background keeps its last lerped color.
					this.transitionInProgress = false;
					this.transitionTime = 0f;
					this.transitionCompleted = 0f;
				}
			}
		}

		private void ProcessStartOfBar()
		{
			// If PercentChance(12) passes 12 percent of the time, a switch comes about every 8.3
			// bars on average.
			if (RandomNumber.PercentChance(12f))
			{
				this.ChangePatch();
			}
		}

		public void ChangePatch()
		{
			// The fade lerps from the background as it is now, even mid-fade.
			this.oldColor = this.bkColor;
			// Deactivate before picking: if the pick repeats the same index, that patch is
			// reactivated and its colors re-rolled.
			this.patches[this.currentPatch].DeActivate();
			this.currentPatch = RandomNumber.RandomBetween(0, this.patches.Length);
			this.patches[this.currentPatch].Activate();
			// Randomizing after Activate means the fade target read in Update reflects whatever
			// RandomizeColors leaves in colors[0].
			this.patches[this.currentPatch].RandomizeColors();
			// A new fade always runs its full duration.
			this.transitionTime = 0f;
			this.transitionInProgress = true;
		}

		public void Accent()
		{
			// Each patch has its own accent system; the null check guards a patch without one.
			if (this.patches[this.currentPatch].partSys2DAccent != null)
			{
				this.patches[this.currentPatch].partSys2DAccent.AddParticleRandom();
			}
		}

		public void Accent(Color thisColor)
		{
			if (this.patches[this.currentPatch].partSys2DAccent != null)
			{
				// The color set here stays on the system, so later Accent() calls reuse it.
				this.patches[this.currentPatch].partSys2DAccent.color = thisColor;
				this.patches[this.currentPatch].partSys2DAccent.AddParticleRandom();
			}
		}

		public void AccentSecondary(Color thisColor, Vector2 thisPosition)
		{
			if (this.patches[this.currentPatch].accent2 != null)
			{
				// accent2 is the one shared system, so this color carries over to every patch.
				this.patches[this.currentPatch].accent2.color = thisColor;
				this.patches[this.currentPatch].accent2.AddParticle(thisPosition);
			}
		}

		public void Accent(Color thisColor, Vector2 thisPosition)
		{
			// Places one particle at the given position instead of a random one, with the color
			// left on the system.
			if (this.patches[this.currentPatch].partSys2DAccent != null)
			{
				this.patches[this.currentPatch].partSys2DAccent.color = thisColor;
				this.patches[this.currentPatch].partSys2DAccent.AddParticle(thisPosition);
			}
		}

		public void HueShift(float shiftAmount)
		{
			Vector3 theHlsOfAccentParticles = KColorMath.RGBtoHLS(this.patches[this.currentPatch].colors[2]);
			// The cast binds before the multiply, so the fraction is dropped first: 2.7 becomes 2
			// and passes 30, and -1.5 passes -15.
			theHlsOfAccentParticles = KColorMath.ModifyHue(theHlsOfAccentParticles, (int)shiftAmount * 15);
			// colors[2] is overwritten, so repeated calls add up their shifts.
			this.patches[this.currentPatch].colors[2] = KColorMath.HLStoRGB(theHlsOfAccentParticles);
			// The shifted accent color is also given to the patch's main system, not its accent
			// system.
			this.patches[this.currentPatch].partSys2Ds[0].color = KColorMath.HLStoRGB(theHlsOfAccentParticles);
		}

		public void Draw()
		{
			// Clear overwrites the whole target, so anything meant to show must be drawn after
			// this call.
			this.graphicsDevice.Clear(this.bkColor);
		}
	}
}
