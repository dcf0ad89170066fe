/*
 * Implements a step-sequencer grid whose X axis runs over sixteenth-note steps, 16 per bar for the
 * given number of bars, and whose Y axis runs over pitch rows. On each sixteenth tick of
 * MusicTimer, Update works out the current column from the bar counter and the sixteenth counter,
 * shifts it by noteOffset with wrap-around, and plays every lit cell in that column through the
 * owning AI. In mono mode, adding a note first clears the other lit cells in its column.
 * DrainVolume fades lit cells and switches each one off once it falls below a threshold.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public class MNoteBuffer
    {
        public MNoteBuffer(int length, int height, MIAI thisAi)
        {
            lengthBars = length;
            // For example, 2 bars and 12 rows give a 32 by 12 grid. notesSize is stored as floats
            // and cast back to int wherever it indexes.
            notesSize = new Vector2 (lengthBars*16, height);

            notes = new MNoteBufferNote[(int)notesSize.X,(int)notesSize.Y];
            for (int i = 0; i < notesSize.X; i++)
            {
                for (int j = 0; j < notesSize.Y; j++)
                {
                    // Every cell gets its own object up front, so the other methods index cells
                    // without checking for null.
                    notes[i,j] = new MNoteBufferNote();
                }
            }
            ai = thisAi;
        }
        protected MNoteBufferNote[,] notes;
        public Vector2 notesSize;
        protected int posX;
        protected int lengthBars;
        protected int barCounter = 0;
        public bool mono;
        protected MIAI ai;
        public int noteOffset = 0;
        public virtual void Update()
        {
            // barCounter advances at a bar start before posX is computed, so the first step of a
            // bar already uses the new bar. With 2 bars, barCounter cycles 0, 1, 0 and so on.
            if (MusicTimer.startOf16Note == true)
            {
                if (MusicTimer.startOfBar==true)
                {
                    barCounter++;
                    if (barCounter == lengthBars)
                    {
                        barCounter = 0;
                    }
                }
                posX = MusicTimer.note16Counter +( barCounter*16);
                if (noteOffset != 0)
                {
                    // Example with 32 steps and noteOffset 3: step 1 becomes -2 and wraps to 30,
                    // so the notes read lag the timer by 3 steps. A single wrap only covers
                    // offsets smaller than the grid length.
                    posX -= noteOffset;
                    if (posX < 0) { posX += (int)notesSize.X; }
                    if (posX >= notesSize.X) { posX -= (int)notesSize.X; }
                }
                for (int i = 0; i < notesSize.Y; i++)
                {
                    if (notes[posX,i].on == true)
                    {
                        // Rows are flipped into note numbers: in a 12-row grid, row 0 plays note
                        // 11 and row 11 plays note 0.
                        ai.PlayNote((int)notesSize.Y-i-1, notes[posX,i].volume);

                    }
                }
            }
            
        }
        public void AddNote(Vector2 thisPos)
        {
            if (notes == null) return;
            // The column is cleared through RemoveNote, so each cleared cell also has its volume
            // reset.
            if (mono == true)
            {
                for (int i = 0; i < (int)notesSize.Y; i++)
                {
                    if(notes[(int)thisPos.X,i].on==true)
                    {
                        RemoveNote(new Vector2((int)thisPos.X, i));

                    }
                }
            }
            notes[(int)thisPos.X, (int)thisPos.Y].on = true;
        }
        
        /// <summary>
        /// Places the note at the step the timer is on now, using barCounter but not noteOffset.
        /// With a non-zero offset, the note lands in a different column from the one Update is
        /// playing.
        /// </summary>
        public void AddNoteNow(int pos)
        {
            if (notes == null) return;
            int thisPos = MusicTimer.note16Counter + barCounter * 16;
            if (mono == true)
            {
                for (int i = 0; i < (int)notesSize.Y; i++)
                {
                    if (notes[thisPos, i].on == true)
                    {
                        RemoveNote(new Vector2(thisPos, i));

                    }
                }
            }
            notes[thisPos, pos].on = true;
        }
        /// <summary>
        /// Works like the overload above and also stores the screen position on the cell.
        /// </summary>
        public void AddNoteNow(int pos, Vector2 thisScreenPos)
        {
            if (notes == null) return;
            int thisPos = MusicTimer.note16Counter + barCounter * 16;
            if (mono == true)
            {
                for (int i = 0; i < (int)notesSize.Y; i++)
                {
                    if (notes[thisPos, i].on == true)
                    {
                        RemoveNote(new Vector2(thisPos, i));

                    }
                }
            }
            notes[thisPos, pos].on = true;
            notes[thisPos,pos].screenPos=thisScreenPos;
        }

        public void RemoveNote(Vector2 thisPos)
        {
            if (notes == null) return;
            notes[(int)thisPos.X, (int)thisPos.Y].on = false;
            notes[(int)thisPos.X, (int)thisPos.Y].ResetVolume();
        }
        public void RemoveNote(int x, int y)
        {
            if (notes == null) return;
            notes[x,y].on = false;
            notes[x, y].ResetVolume();
        }
        public void ClearNotes()
        {
            if (notes == null) return;
            for (int i = 0; i < notesSize.X; i++)
            {
                for (int j = 0; j < notesSize.Y; j++)
                {
                    notes[i, j].on = false;
                    notes[i, j].ResetVolume();
                }
            }
        }
        public float ModulateNoteVolume(Vector2 pos, float x)
        {
            if (notes == null) return 0;
            return notes[(int)pos.X, (int)pos.Y].ModulateVolume(x);
        }
        /// <summary>
        /// Example for a lit cell at volume 1.0 with amount 0.1 and threshold 0.5: the volume falls
        /// by 0.1 per call and crosses below 0.5 on about the fifth or sixth call, depending on
        /// float rounding. At that point RemoveNote switches the cell off and resets its volume.
        /// </summary>
        public void DrainVolume(float amount, float threshold)
        {
            for (int i = 0; i < (int)notesSize.X; i++)
            {
                for (int j = 0; j < (int)notesSize.Y; j++)
                {
                    if (notes[i, j].on == true)
                    {
                        notes[i, j].volume -= amount;
                        if (notes[i, j].volume < threshold)
                        {
                            RemoveNote(i, j);
                        }
                    }
                }
            }
        }
    }
}
