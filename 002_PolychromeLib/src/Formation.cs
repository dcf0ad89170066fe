/*
 * Holds private 3D position, rotation and scale; only subclasses can construct it, and Update is
 * empty.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class Formation
    {
        protected Formation()
        {
           
        }

        Vector3 pos;
        Vector3 rot;
        Vector3 scale;

        protected void Update()
        {

        }
    }
}
