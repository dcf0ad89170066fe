using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    //PsFullScreen_1:
    //Pulsing particles that fill the whole screen
    public class PsFullScreen_1 : ParticleSystem2D
    {
        public PsFullScreen_1(SceneGraph thisSceneGraph, int thisLayer) :
            base(thisSceneGraph, thisLayer)
        {
        }

        protected override void InitializeConstants()
        {
            //wide range of speeds
            minInitialSpeed = 0.0f;
            maxInitialSpeed = 0.07f;

            //doesn't accelerate
            acceleration = 0.0f;

            //lives for between 9 and 17 frames
            minLifetime = 9;
            maxLifetime = 17;

            //range of sizes
            minScale = 1.1f;
            maxScale = 2.0f;

            minNumParticles = 3;
            maxNumParticles = 15;

            //color
            color = new Color((byte)255, (byte)255, (byte)255, (byte)255);

            // The range is symmetric, so particles spin either way.
            minRotationSpeed = -0.5f;
            maxRotationSpeed = 0.5f;

            //additive blending
            spriteBlendMode = SpriteBlendMode.Additive;


            isVisFx = true;
            isPulsar = true;
            pulseTime = 1; //means it accesses 1 eighth note off the 'pulseFrameStart' time
            visFillScreen = true;
            // The alpha curve is off for this effect.
            useCurveAlpha_1 = false;
        }
    }
}
