/*
 * Converts analog stick vectors into direction codes and tests whether a point lies inside a
 * rectangle. Both direction functions number directions clockwise from positive Y as 0, and use -1
 * for no direction.
 */
using System;
using Microsoft.Xna.Framework;


namespace PolychromeLib
{
    public static class KMath
    {
        //FUNCTIONS TO CONVERT DIRECTIONAL INPUT TO DIRECTION (0 - 7 or -1)
        public static int Direction8FromVector(Vector2 vec)
        {
            // Each axis counts only beyond ±0.02, so a nonzero vector inside that dead zone, such
            // as (0.01, 0.01), passes every branch and returns -1.
            int dir = -1;

            if (vec == Vector2.Zero)
            {
                return -1;
            }
            else if (vec.X > 0.02f)
            {
                // Codes run clockwise from 0 at +Y: (1, 1) gives 1, (1, 0) gives 2 and (1, -1)
                // gives 3, and the negative-X side mirrors these as 7, 6 and 5.
                if (vec.Y > 0.02f)
                {
                    dir = 1;
                }
                else if (vec.Y < -0.02f)
                {
                    dir = 3;
                }
                else
                {
                    dir = 2;
                }
            }
            else if (vec.X < -0.02f)
            {
                if (vec.Y > 0.02f)
                {
                    dir = 7;
                }
                else if (vec.Y < -0.02f)
                {
                    dir = 5;
                }
                else
                {
                    dir = 6;
                }
            }
            else if (vec.Y > 0.02f)
            {
                dir = 0;
            }
            else if (vec.Y < -0.02f)
            {
                dir = 4;
            }

            return dir;
        }

        //returns 4 directions
        public static int Direction4FromVector(Vector2 vec)
        {
            if (vec == new Vector2(0, 0))
            {
                return -1;
            }

            double yIn = vec.Y;
            double xIn = vec.X;

            var angle = (float)(Math.Atan2(yIn, xIn));
            // Atan2 returns radians in (-π, π]; adding 2π to negatives moves the angle into [0,
            // 2π), so the degree ranges below need no wrap. For (1, -1), -45° becomes 315°, which
            // returns 1.
            if (angle < 0)
            {
                angle += MathHelper.TwoPi;
            }

            var degrees = MathHelper.ToDegrees(angle);
            // Each range spans 90° centred on an axis, with its lower boundary inclusive: (1, 1)
            // is exactly 45° and returns 0, not 1.
            if (degrees >= (45) && degrees < (45 + 90))
            {
                return 0; //up
            }
            else if (degrees >= 315 && degrees <= 360)
            {
                return 1; //right
            }
            else if (degrees < 45)
            {
                return 1;
            }
            else if (degrees >= (180 + 45) && degrees < (270 + 45))
            {
                return 2; //down
            }
            else if (degrees >= (90 + 45) && degrees < (180 + 45))
            {
                return 3; //left
            }
            else
            {
                return -1;
            }
        }

        public static bool VectorInRectangle(Vector2 v, Rectangle r)
        {
            // All four edges are inclusive, so a point at r.X + r.Width or r.Y + r.Height still
            // counts as inside.
            if (v.X >= r.X && v.X <= (r.X + r.Width) &&
                v.Y >= r.Y && v.Y <= (r.Y + r.Height))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
