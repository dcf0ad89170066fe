/*
 * Converts between RGB colors and a hue/lightness/saturation form packed in a Vector3, and scales
 * colors channel by channel. In that Vector3, X is the hue in degrees (0–360), Y is lightness
 * (0–1) and Z is saturation (0–1). The Modify helpers adjust one component of that Vector3, and
 * the random generators build one and pass it through HLStoRGB to get an opaque Color. No state is
 * kept, so calls can come in any order.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    /// <summary>
    /// Static helper class for color math, manipulation, and conversion
    /// </summary>
    public static class KColorMath
    {
        /// <summary>
        /// Normalizes every channel, alpha included, to 0–1 and multiplies channel by channel, so
        /// multiplying by opaque white returns the first color unchanged.
        /// </summary>
        public static Color ColorMultiply(Color color1, Color color2)
        {
            Vector4 vec1 = new Vector4(color1.R / 255f, color1.G / 255f, color1.B / 255f, color1.A / 255f);
            Vector4 vec2 = new Vector4(color2.R / 255f, color2.G / 255f, color2.B / 255f, color2.A / 255f);
            Vector4 finalVec4 = vec1 * vec2;
            return new Color(finalVec4);
        }

        /// <summary>
        /// Scales alpha as well as RGB; x = 0.5 roughly halves (200,100,50,255) to (100,50,25,127).
        /// </summary>
        public static Color ColorMultiply(Color color1, float x)
        {
            Vector4 vec1 = new Vector4(color1.R / 255f, color1.G / 255f, color1.B / 255f, color1.A / 255f);
            Vector4 finalVec4 = vec1 * x;
            return new Color(finalVec4);
        }

        /// <summary>
        /// Convert RGB color represented as a packed integer to HLS represented as a Vector3
        /// </summary>
        /// <param name="c">XNA Color object to convert</param>
        /// <returns>Color converted to HLS and packed into a Vector3</returns>
        public static Vector3 RGBtoHLS(Color c)
        {
            float r, g, b, delta;
            float colorMax, colorMin;
            float h = 0, l = 0, s;

            r = (float)c.R;
            g = (float)c.G;
            b = (float)c.B;

            colorMax = Math.Max(c.R, Math.Max(c.G, c.B));
            colorMin = Math.Min(c.R, Math.Min(c.G, c.B));
            delta = colorMax - colorMin;

            float total = colorMax + colorMin;

            // Lightness is the average of max and min over the 0–255 range, so (255,0,0) gives
            // total 255 and l = 255/510 = 0.5.
            l = (float)(total / 510.0);

            if (colorMax == colorMin)
            {
                s = 0f;
                h = 0f;
            }
            else
            {
                float rDelta = (colorMax - r) / delta;
                float gDelta = (colorMax - g) / delta;
                float bDelta = (colorMax - b) / delta;

                // The spread is divided by the distance to black below mid lightness, and by the
                // distance to white above it.
                if (l <= .5)
                    s = delta / (total); // Saturation
                else
                    s = delta / (510 - total);

                // These checks are not exclusive, so when two channels tie for the maximum, the
                // later one sets the hue. Pure red gives 60 × (6 + 1 − 1) = 360, which stays 360
                // because only values above 360 wrap.
                if (c.R == colorMax)
                    h = 60 * (6 + bDelta - gDelta);

                if (c.G == colorMax)
                    h = 60 * (2 + rDelta - bDelta);

                if (c.B == colorMax)
                    h = 60 * (4 + gDelta - rDelta);

                if (h > 360)
                    h -= 360;

            }

            // Bounds the result to 0–360 for hue and 0–1 for lightness and saturation.
            h = MathHelper.Clamp(h, 0f, 360f);
            l = MathHelper.Clamp(l, 0f, 1f);
            s = MathHelper.Clamp(s, 0f, 1f);

            return new Vector3(h, l, s); // Return our HLS structure

        }

        /// <summary>
        /// Convert HLS color represented by Vector3 to RGB color represented by XNA Color packed integer    
        /// </summary>
        /// <param name="c">HLS color to convert space.</param>
        /// <returns>HLS converted to RGB as an opaque XNA Color</returns>
        public static Color HLStoRGB(Vector3 c)
        {
            float h, l, s;
            byte red;
            byte green;
            byte blue;
            float rm1, rm2;

            h = c.X;
            l = c.Y;
            s = c.Z;

            if (s == 0)
            {
                // achromatic color (gray scale)
                red = (byte)(l * 255);
                green = red;
                blue = red;
            }
            else
            {
                // rm2 and rm1 are the highest and lowest channel levels; l = 0.5 and s = 1 give
                // rm2 = 1 and rm1 = 0.
                if (l <= .5)
                    rm2 = l + l * s;
                else
                    rm2 = l + s - l * s;

                rm1 = 2.0f * l - rm2;

                // Red reads the hue ramp 120 degrees ahead and blue 120 degrees behind; for h = 0
                // the shifted values are 120, 0 and −120, which ToRGB1 turns into 255, 0 and 0.
                red = ToRGB1(rm1, rm2, h + 120);
                green = ToRGB1(rm1, rm2, h);
                blue = ToRGB1(rm1, rm2, h - 120);
            }

            return new Color(red, green, blue);
        }

        /// <summary>
        /// Maps a shifted hue onto a trapezoid: it rises from rm1 to rm2 over 0–60, holds rm2 up to
        /// 180, falls back over 180–240, and stays at rm1 from 240 on. Only one wrap is applied, so
        /// rh must lie in −360..720, and the byte cast truncates rather than rounds.
        /// </summary>
        private static byte ToRGB1(float rm1, float rm2, float rh)
        {
            if (rh > 360)
                rh -= 360;
            else if (rh < 0)
                rh += 360;

            if (rh < 60)
                rm1 = rm1 + (rm2 - rm1) * rh / 60;
            else if (rh < 180)
                rm1 = rm2;
            else if (rh < 240)
                rm1 = rm1 + (rm2 - rm1) * (240 - rh) / 60;

            return (byte)(rm1 * 255);
        }

        /// <summary>
        /// Wraps only once, so shifts within ±360 keep the hue in range; 350 + 20 gives 10.
        /// </summary>
        public static Vector3 ModifyHue(Vector3 c, int hueShiftAmount)
        {
            c.X = c.X + hueShiftAmount;
            if (c.X > 360)
                c.X = c.X - 360;
            if (c.X < 0)
                c.X = c.X + 360;

            return c;
        }

        /// <summary>
        /// The amount counts in 1/255 steps, and the result stays in 0.01–0.5, never above mid
        /// lightness; 0.4 plus 51 gives 0.6, which is held at 0.5.
        /// </summary>
        public static Vector3 ModifyLuminance(Vector3 c, int luminanceChangeAmount)
        {
            c.Y = c.Y + (luminanceChangeAmount / 255f);

            if (c.Y > .5f)
                c.Y = .5f;
            if (c.Y < .01f)
                c.Y = .01f;

            return c;
        }

        /// <summary>
        /// Each unit is 1/50 of saturation, and the result stays in 0.02–0.99; 0.5 plus 10 gives
        /// 0.7.
        /// </summary>
        public static Vector3 ModifySaturation(Vector3 c, int saturationChangeAmount)
        {
            float satVal = c.Z;
            satVal += saturationChangeAmount / 50f;

            if (satVal > .99f)
                satVal = .99f;
            if (satVal < .02f)
                satVal = .02f;

            c.Z = satVal;

            return c;
        }

        public static Color RandomColor()
        {
            Vector3 randomColor = new Vector3()
            {
                X = RandomNumber.RandomBetween(0f, 360f),
                Y = RandomNumber.RandomBetween(0f, 1f),
                Z = RandomNumber.RandomBetween(0f, 1f)
            };

            return KColorMath.HLStoRGB(randomColor);
        }

        /// <summary>
        /// Like RandomColor, but each HLS component is drawn from a caller-given range; HLStoRGB
        /// applies no clamping of its own to the values passed in.
        /// </summary>
        public static Color RandomColorClamped(float minHue, float maxHue,
            float minLum, float maxLum, float minSat, float maxSat)
        {
            Vector3 randomColor = new Vector3()
            {
                X = RandomNumber.RandomBetween(minHue, maxHue),
                Y = RandomNumber.RandomBetween(minLum, maxLum),
                Z = RandomNumber.RandomBetween(minSat, maxSat)
            };

            return KColorMath.HLStoRGB(randomColor);
        }
    }
}
