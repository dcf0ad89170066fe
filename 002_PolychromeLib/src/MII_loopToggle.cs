/*
 * Provides an on/off toggle panel that reacts to gamepad presses while the cursor is inside its
 * bounds. A asks the assigned AI to add a note and raises the background alpha to full. B clears
 * the AI's note buffer and dims the background back down.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public class MII_loopToggle:MIInterface
    {
        public MII_loopToggle(String thisName, SceneGraph sg, Rectangle thisBounds, Texture2D tex)
            : base(thisName)
        {
            // The background sprite sits on layer 4, shifted 2 pixels up and left of the bounds,
            // and starts at alpha 130 to show the off state.
            bkSprite = new KSprite(sg, 4);
            bkSprite.textures.diffuse = tex;
            bkSprite.pos = new Vector2(thisBounds.X, thisBounds.Y);
            bkSprite.pos.X -= 2;
            bkSprite.pos.Y -= 2;
            bkSprite.tint.A = 130;
            bounds = thisBounds;
        }
        bool on;
        public override void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
        {
            // ai has to be set through AssignAi before the first press inside the bounds.
            if (GPad.APressed(curState, preState) && PosInBounds(thisPos))
            {
                ai.AddNote();
                on = true;
                bkSprite.tint.A = 255;
            }
            if (GPad.BPressed(curState, preState) && PosInBounds(thisPos))
            {
                ai.ClearNoteBuffer();
                on = false;
                bkSprite.tint.A = 130;
            }
        }

    }
}
