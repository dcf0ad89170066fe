/*
 * Holds a fixed curve with these points: 0.3 at 0, 1 at 0.05, 0.8 at 0.5 and 0 at 1.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class CurveAlpha_1 : Curve
    {
        public CurveAlpha_1()
        {
            this.Keys.Add(new CurveKey(0f, 0.3f));
            this.Keys.Add(new CurveKey(.05f, 1f));
            this.Keys.Add(new CurveKey(.5f, .8f));
            this.Keys.Add(new CurveKey(1f, 0f));
        }
    }
}
