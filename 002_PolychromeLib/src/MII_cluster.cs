/*
 * Builds a background sprite on layer 4 for a cluster music interface. When GPad.APressed is true
 * for the given states and the position lies within its bounds, it calls ai.AddNote.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace PolychromeLib
{
    //MII_cluster:
    //Music Interface represented by a group of drumcells to press (drum circle, drumcell grid, etc.)
    public class MII_cluster : MIInterface
    {
        public MII_cluster(string thisName, SceneGraph thisSceneGraph, 
            Texture2D tex, Vector2 thisPos)
            : base(thisName)
        {
            bkSprite = new KSprite(thisSceneGraph, 4); //layer 4
            bkSprite.textures.diffuse = tex;
            bkSprite.pos = thisPos;
            bkSprite.ComputeBounds();
            // Only the size comes from the sprite's computed bounding rectangle. The next two
            // lines set the origin to thisPos, truncated to whole pixels.
            bounds = bkSprite.boundingRect;
            
            bounds.X = (int)thisPos.X;
            bounds.Y = (int)thisPos.Y;

            bkSprite.tint.A = 130;
        }

        public override void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
        {
            if (GPad.APressed(curState, preState))
            {
                if (PosInBounds(thisPos))
                {
                    ai.AddNote();
                }
            }
        }
    }
}
