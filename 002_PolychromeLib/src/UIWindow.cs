/*
 * Provides a base window in the scene that owns a background sprite on the window's layer, which
 * is 12 by default. SetPos and SetVisibility pass position and visibility on to that sprite.
 * Subclasses override them to move and show their extra sprites too.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace PolychromeLib
{
    public class UIWindow : SceneItem
    {
        public Vector2 pos;
        public KSprite background;
        public Color tint=Color.White;
        public Vector2 origin = new Vector2(0, 0);
        public UIWindow(SceneGraph thisSceneGraph, int thisLayer):base(thisSceneGraph, thisLayer)
        {
            background = new KSprite(thisSceneGraph, thisLayer);
        }
        public UIWindow(SceneGraph thisSceneGraph): base(thisSceneGraph)
        {
            // The base constructor leaves layer at 0, so it is set here to match the background
            // sprite.
            layer = 12;
            background = new KSprite(thisSceneGraph, 12);
        }
        public virtual void Update()
        {
        }
        public virtual void SetPos(Vector2 thisPos)
        {
            pos = thisPos;
            background.pos = thisPos;
        }
        public virtual void SetVisibility(bool visible)
        {
            if (visible)
            {
                background.visible = true;
            }
            else
            {
                background.visible = false;
            }
        }
    }
}
