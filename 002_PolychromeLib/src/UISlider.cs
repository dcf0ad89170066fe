using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    //UISlider
    // UI element to represent a slider with arrows (as in OptionsMenu)
    //################################################################
    public class UISlider : UIControl
    {
        public UISlider(SceneGraph thisSceneGraph, int thisLayer) :
            base(thisSceneGraph, thisLayer)
        {
        }

        // Constructor in which we place this item in the UI layer
        public UISlider(SceneGraph thisSceneGraph) :
            base(thisSceneGraph)
        {
            // One above UIControl's UI layer of 12.
            layer = 13;
        }

        public override void Draw(SpriteBatch spritebatch)
        {
        }

    }

}
