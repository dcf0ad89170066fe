using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    /// <summary>
    /// A point moved by the left stick. It goes fast when the stick is pushed far and slow
    /// otherwise, and is kept inside its bounds.
    /// </summary>
    public class Cursor : SceneItem
    {
        // position of the cursor
        public Vector2 pos;

        // sprite of the cursor
        public KSprite sprite;
        public Vector2 origin;

        // bounds of movement of the cursor
        public Rectangle bounds;

        // max speed when pressing the stick hard
        public float maxSpeed = 16;

        public Cursor(SceneGraph thisSceneGraph, Vector2 thisPos, Rectangle theseBounds, Texture2D thisDiffuseTexture) : base(thisSceneGraph)
        {
            pos = thisPos;
            sprite = new KSprite(thisSceneGraph, 14);
            sprite.textures.diffuse = thisDiffuseTexture;
            // The origin is the centre of the texture, using integer halves.
            origin = new Vector2(sprite.textures.diffuse.Width / 2, sprite.textures.diffuse.Height / 2);
            bounds = theseBounds;
            layer = 14;
        }

        public void UpdateInput(GamePadState gamePadState)
        {
            // update the positon of the cursor
            if (gamePadState.ThumbSticks.Left.Length() > .85f)
            {
                pos.X += gamePadState.ThumbSticks.Left.X * maxSpeed;
                // This is subtracted because the stick's Y points up and screen Y points down.
                pos.Y -= gamePadState.ThumbSticks.Left.Y * maxSpeed;
            }

            else
            {
                pos.X += gamePadState.ThumbSticks.Left.X * (maxSpeed / 3);
                pos.Y -= gamePadState.ThumbSticks.Left.Y * (maxSpeed / 3);
            }

            // clamp where the cursor can go to the bounds
            pos.X = MathHelper.Clamp(pos.X, bounds.X, bounds.X + bounds.Width);
            // The right and bottom edges are included, so pos can reach bounds.X + Width.
            pos.Y = MathHelper.Clamp(pos.Y, bounds.Y, bounds.Y + bounds.Height);
        }
    }
}
