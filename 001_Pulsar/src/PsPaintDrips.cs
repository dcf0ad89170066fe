/*
 * A particle system with an emitter at (640, 360) that has a jitter of 20 on each axis. Its
 * particles have zero initial speed, acceleration and rotation, live 10 to 14 seconds, and get
 * random scales and textures. Each particle is recolored by PickRandomColor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;

namespace Pulsar
{
    class PsPaintDrips : ParticleSystem2D
    {
        Vector2 initPos = new Vector2(640, 360);

        public PsPaintDrips(SceneGraph thisSceneGraph, int thisLayer)
            : base(thisSceneGraph, thisLayer)
        {
            emitter = new ParticleEmitter2D(this, 8, initPos);
            emitter.jitter = new Vector2(20, 20);

        }

        protected override void InitializeConstants()
        {
            // emitPosition repeats initPos so these constants match the emitter's start point.
            emitPosition = initPos;

            minInitialSpeed = 0;
            maxInitialSpeed = 0;
            acceleration = 0;

            minLifetime = 10f;
            maxLifetime = 14f;

            minScale = 0.3f;
            maxScale = 1.0f;

            color = new Color(255, 255, 255, 255);

            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            useCurveAlpha_1 = true;

            randomTexturePerParticle = true;
        }

        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);
        }

        public override void PickRandomColor()
        {
            // Replaces the white set in InitializeConstants with a random color from KColorMath's
            // clamped range.
            color = KColorMath.RandomColorClamped(0, 240, 0.2f, 0.5f, 0.3f, 0.9f);
        }

    }
}
