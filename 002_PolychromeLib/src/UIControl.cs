/*
 * Base for UI elements placed in the scene graph, holding position, scale, offset, origin and a
 * parent UIWindow. Draw does nothing unless a subclass overrides it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    public class UIControl : SceneItem
    {
        public Vector2 pos;
        public float scale = 1.0f;

        public Vector2 offsetPos;
        public Vector2 origin;

        public UIWindow parentUI;

        public UIControl(SceneGraph thisSceneGraph, int thisLayer) :
            base(thisSceneGraph, thisLayer)
        {
        }

        // Constructor in which we place this item in the UI layer
        public UIControl(SceneGraph thisSceneGraph) :
            base(thisSceneGraph)
        {
            // Runs after the base constructor, so layer 12 replaces whatever the base set.
            layer = 12;
        }

        public virtual void Draw(SpriteBatch spritebatch)
        {
        }

    }
}
