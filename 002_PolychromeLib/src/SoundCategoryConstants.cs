/*
 * Builds static colour tables for 17 categories. PopulateColorArrayWithBaseColors fills column 0
 * of colorsTint with base colours. ComputeColorVariations then fills columns 1 to 4 by passing
 * each base colour and a factor to KColorMath.ColorMultiply. Finally, column 0 of colorDiff gets
 * one vector per category. The tables are static but are filled only when the populate method
 * runs, and every constructed instance refills them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    public class SoundCategoryConstants
    {
        public SoundCategoryConstants()
        {
            PopulateColorArrayWithBaseColors();
        }

        public static void PopulateColorArrayWithBaseColors()
        {
            colorsTint[0, 0] = new Color(0, 0, 255 + 0, 255);
            colorsTint[1, 0] = new Color(60, 60, 255, 255);
            colorsTint[2, 0] = new Color(255, 0, 0, 255);
            colorsTint[3, 0] = new Color(255, 100, 0, 255);
            colorsTint[4, 0] = new Color(0, 60, 180, 255);
            colorsTint[5, 0] = new Color(0, 120, 0, 255);
            colorsTint[6, 0] = new Color(200, 160, 0, 255);
            colorsTint[7, 0] = new Color(230, 230, 0, 255);
            colorsTint[8, 0] = new Color(150, 100, 0, 255);
            colorsTint[9, 0] = new Color(0, 150, 150, 255);
            colorsTint[10, 0] = new Color(80, 150, 0, 255);
            colorsTint[11, 0] = new Color(0, 230, 150, 255);
            colorsTint[12, 0] = new Color(200, 0, 200, 255);
            colorsTint[13, 0] = new Color(100, 100, 100, 255);
            colorsTint[14, 0] = new Color(255, 200, 30, 255);
            colorsTint[15, 0] = new Color(160, 160, 255, 255);

            colorsTint[16, 0] = new Color(0, 0, 120, 255);
            // This call must come after column 0 is filled, because every variation is computed
            // from it.
            ComputeColorVariations();

            // Only column 0 of colorDiff is set; columns 1 to 4 keep the Vector3 default of zero.
            colorDiff[0, 0] = new Vector3(0.4f, 0.3f, 1f);
            colorDiff[1, 0] = new Vector3(.1f, 0.1f, 1f);
            colorDiff[2, 0] = new Vector3(0.7f, 0f, 0f);
            colorDiff[3, 0] = new Vector3(1f, 0.45f, 0.2f);
            colorDiff[4, 0] = new Vector3(0.2f, 0.2f, 0.2f);
            colorDiff[5, 0] = new Vector3(0.4f, 0.6f, 0.4f);
            colorDiff[6, 0] = new Vector3(1f, 0.5f, 0f);
            colorDiff[7, 0] = new Vector3(0.2f, 0.2f, 0.2f);
            colorDiff[8, 0] = new Vector3(0.4f, 1f, 0.1f);
            colorDiff[9, 0] = new Vector3(0.8f, 0.1f, 0.6f);
            colorDiff[10, 0] = new Vector3(0.6f, 0.1f, 0.9f);
            colorDiff[11, 0] = new Vector3(0.5f, 0.2f, 1f);
            colorDiff[12, 0] = new Vector3(0.4f, 0.4f, 0.6f);
            colorDiff[13, 0] = new Vector3(0.4f, 0.4f, 0.6f);
            colorDiff[14, 0] = new Vector3(0.2f, 0.2f, 0.2f);
            colorDiff[15, 0] = new Vector3(0.5f, 0.5f, 1f);
            colorDiff[16, 0] = new Vector3(0.05f, 0.05f, 0.4f);



        }
        
        public static void ComputeColorVariations()
        {
            // The bound of 17 matches the first dimension of both tables. Adding a category means
            // raising this bound and both array sizes together.
            for (int i = 0; i < 17; i++)
            {
                colorsTint[i, 1] = KColorMath.ColorMultiply(colorsTint[i, 0], tintNormal);
                colorsTint[i, 2] = KColorMath.ColorMultiply(colorsTint[i, 0], tintHighlighted);
                colorsTint[i, 3] = KColorMath.ColorMultiply(colorsTint[i, 0], tintPressed);
                colorsTint[i, 4] = KColorMath.ColorMultiply(colorsTint[i, 0], tintStickyPressed);
            }
        }
        
        /// <summary>
        /// Indexed by [category, variant]: variant 0 is the base colour and variants 1 to 4 are the
        /// factored forms.
        /// </summary>
        public static Color[,] colorsTint = new Color[17, 5];
        public static Vector3[,] colorDiff = new Vector3[17, 5];

        /// <summary>
        /// These are the factors for columns 1 to 4 in order: normal 0.35, highlighted 0.8, pressed
        /// 1 and sticky pressed 0.85.
        /// </summary>
        static float tintNormal = .35f;
        static float tintHighlighted = 0.8f;
        static float tintPressed = 1f;
        static float tintStickyPressed = 0.85f;

    }
}
