/*
 * Holds a model along with the transform, alpha, colour overrides and shader choice that Renderer
 * reads when drawing it. Alpha can be ramped linearly over time. Fade or FadeOut fills the fade
 * fields, and each Update then advances the ramp by the frame's elapsed milliseconds until the
 * duration is reached. FadeOut also clears the inherited visible flag when its ramp ends, so the
 * item stops being drawn. In the BasicEffect paths, alpha reaches the screen only while
 * customAlpha is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PolychromeLib
{
    public class KModel : SceneItem
    {
        public Model model;

        public Vector3 position = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public Vector3 scale = new Vector3(1, 1, 1);

        /// <summary>
        /// Alpha, DiffuseColor and EmissiveColor are written to the model's effects only while
        /// their flag is true.
        /// </summary>
        public bool customAlpha = false;
        public float alpha;

        /// <summary>
        /// Fade state: start value, total change, duration and time run so far, all in milliseconds
        /// of game time.
        /// </summary>
        protected bool fadeInProgress = false;
        protected float fadeStartingValue;
        protected float fadeChangeAmount;
        protected float fadeDuration;
        protected float fadeTimeElapsed;
        protected bool invisAfterFade;

        public bool customDiffuseColor;
        public Vector3 diffuseColor;
        public bool customEmissiveColor;
        public Vector3 emissiveColor;
        /// <summary>
        /// With customEmissiveColor on, this makes the emissive colour equal diffuseColor instead
        /// of emissiveColor.
        /// </summary>
        public bool glowDiffuse;
        /// <summary>
        /// Selects which Renderer path draws the model: ambient, diffuse or test shader, otherwise
        /// BasicEffect lighting.
        /// </summary>
        public ShaderType shader;

        public KModel(SceneGraph thisSceneGraph, int thisLayer) : base(thisSceneGraph, thisLayer)
        {
        }

        public override void Update(GameTime thisGametime)
        {
            base.Update(thisGametime);
            if (fadeInProgress == true)
            {
                UpdateFade(thisGametime);
            }
        }

        /// <summary>
        /// Duration is in milliseconds because UpdateFade adds TotalMilliseconds. It also cancels a
        /// hide left pending by an earlier FadeOut.
        /// </summary>
        public void Fade(float value1, float value2, float duration)
        // sets a new current value for alpha and approximates curve of change over a given duration
        {
            fadeInProgress = true;
            invisAfterFade = false;
            alpha = value1;
            fadeStartingValue = value1;
            fadeChangeAmount = value2 - value1;
            fadeDuration = duration;
            fadeTimeElapsed = 0;
        }

        /// <summary>
        /// Ramps from whatever alpha currently is down to 0, then hides the item.
        /// </summary>
        public void FadeOut(float duration)
        {
            fadeInProgress = true;
            invisAfterFade = true;
            fadeStartingValue = alpha;
            fadeChangeAmount = 0 - alpha;
            fadeDuration = duration;
            fadeTimeElapsed = 0;
        }

        public void UpdateFade(GameTime gametime)
        {
            fadeTimeElapsed += (float)gametime.ElapsedGameTime.TotalMilliseconds;
            // Linear ramp, e.g. start 1, change -1, duration 500: after 250 ms alpha is 1 + 0.5 *
            // -1 = 0.5.
            alpha = fadeStartingValue + ((fadeTimeElapsed / fadeDuration) * fadeChangeAmount);
            if (fadeTimeElapsed >= fadeDuration)
            {
                // The last frame usually overshoots the duration, so alpha is snapped to the exact
                // target. With a zero duration this also replaces the non-finite ratio computed
                // above.
                alpha = fadeStartingValue + fadeChangeAmount;
                fadeInProgress = false;
                fadeTimeElapsed = 0;
                if (invisAfterFade == true)
                {
                    visible = false;
                }
                invisAfterFade = false;
            }
        }

        public void SetColor(Vector3 thisColor)
        {
            customDiffuseColor = true;
            diffuseColor = thisColor;
        }

        public void SetColor(SoundCategory thisSoundCategory)
        {
            customDiffuseColor = true;
            // Takes column 0 of the table row whose index is the category's integer value.
            diffuseColor = SoundCategoryConstants.colorDiff[(int)thisSoundCategory, 0];
        }
    }
}
