/*
 * A vertical note field. Pressing A inside its bounds turns the cursor's Y into a note index,
 * which is passed with the position to ai.AddNote. LockOn and LockOnOff show and hide a border
 * sprite placed where the background is.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace PolychromeLib
{
    public class MII_field : MIInterface
    {
        //Music Interface that allows input of discrete notes (such as xylophone)
        int numNotes;
        int note;
        KSprite borderSprite;

        public MII_field(string thisName, SceneGraph sg, int thisNumNotes, 
            Rectangle thisBounds, Texture2D tex, Texture2D borderTex)
            : base(thisName)
        {
            numNotes = thisNumNotes;
            bkSprite = new KSprite(sg, 4); //layer 4
            bkSprite.textures.diffuse = tex;
            bkSprite.pos = new Vector2(thisBounds.X, thisBounds.Y);
            // The background, and so the border, sit 12 pixels up and left of the input bounds.
            bkSprite.pos.X -= 12;
            bkSprite.pos.Y -= 12;
            bounds = thisBounds;

            borderSprite = new KSprite(sg, 4);
            borderSprite.textures.diffuse = borderTex;
            borderSprite.pos = bkSprite.pos;
            borderSprite.visible = false;
        }

        public override void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
        {
            if (GPad.APressed(curState, preState))
            {
                if (PosInBounds(thisPos))
                {
                    ai.AddNote(NoteFromPosY(thisPos.Y), thisPos);
                }
            }
        }

        int NoteFromPosY(float posY)
        {
            // bounds.Height / (numNotes - 1) is integer division and gives the pixel step between
            // notes, so numNotes must be at least 2. With Y 100, height 200 and 5 notes, the step
            // is 50, and Y 160 gives 1.2, which rounds to 1.
            note = (int)Math.Round((posY - bounds.Y) / (bounds.Height / (numNotes - 1)));
            // Flips the index so the top edge is the highest note: 1 becomes 5 - 1 - 1 = 3.
            note = numNotes - note - 1;
            return note;
        }

        public override void LockOn()
        {
            borderSprite.visible = true;
        }

        public override void LockOnOff()
        {
            borderSprite.visible = false;
        }

    }

}
