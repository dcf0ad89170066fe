using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    /// <summary>
    /// Adds nothing to SceneItem. Construction only passes the scene graph and layer through.
    /// </summary>
    public class Brush : SceneItem
    {
        //Initialization that contains effects, sounds, etc. and their 'strength' or amount
        //When written to a script, it would say: SetBrush(brushName, effect, effect, sound, sound, etc.)

        public Brush(SceneGraph thisSceneGraph, int thisLayer) :
            base(thisSceneGraph, thisLayer)
        {
        }

    }
}
