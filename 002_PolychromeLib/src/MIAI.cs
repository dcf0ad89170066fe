/*
 * Drives one instrument from a note grid. Each Update lets the note buffer, if there is one,
 * advance and play the notes that fall on the current sixteenth. The plain MNoteBuffer is given
 * this AI and calls back PlayNote, which passes the pitch and volume to the assigned instrument.
 * The constructor chosen decides the buffer: none, an MNoteBuffer, or an MNoteBufferBars with a
 * note offset. AssignInstrument has to run before any note plays, because PlayNote uses the
 * instrument directly.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public class MIAI
    {
        private String _name;
        protected MInstrument instrument;
        protected MNoteBuffer noteBuffer;
        public bool isFadingOut = false;
        public int FadeOutBars
        {
            get { return fadeOutBars; }
            set { fadeOutBars = value; }
        }
        int fadeOutBars = 16;
        bool mono;
        public bool Mono
        {
            get
            {
                return mono;
            }
            set
            {
                mono = value;
            }
        }
        public MIAI(String thisName)
        {
            _name = thisName;
            
        }
        public MIAI(String thisName, int lengthInBars, int height)
        {
            _name = thisName;
            noteBuffer = new MNoteBuffer(lengthInBars, height, this);
        }
        /// <summary>
        /// Picking this overload builds an MNoteBufferBars and passes noteOffset on to it, whatever
        /// barBuffer holds.
        /// </summary>
        public MIAI(String thisName, int lengthInBars, int height, int noteOffset, bool barBuffer)
        {
            _name = thisName;
            noteBuffer = new MNoteBufferBars(lengthInBars, height, noteOffset, this);
        }
        /// <summary>
        /// The buffer advances before the bar-start fade check on each frame. The null check covers
        /// the name-only constructor, which builds no buffer.
        /// </summary>
        public virtual void Update()
        {
            if (noteBuffer != null)
            {
                noteBuffer.Update();
            }
            if (MusicTimer.startOfBar && isFadingOut)
            {
                UpdateFadeOut();
            }
        }
        protected void UpdateFadeOut()
        {
        }
        public virtual void AssignInstrument(MInstrument thisInstrument)
        {
            instrument = thisInstrument;
        }
        /// <summary>
        /// Both overloads ignore their arguments and end up in the parameterless AddNote, so a
        /// subclass that overrides only AddNote() changes all three.
        /// </summary>
        public virtual void AddNote(int noteNum)
        {
            AddNote();
        }
        public virtual void AddNote(int noteNum, Vector2 thisScreenPos)
        {
            AddNote(noteNum);
        }
        public virtual void AddNote()
        {

        }
        /// <summary>
        /// Unlike ClearNoteBuffer and ModulateNoteVolume, these three go straight to the buffer
        /// without a null check. An AI built with only a name must not receive them.
        /// </summary>
        public virtual void AddNoteToBuffer(Vector2 thisPos)
        {
            noteBuffer.AddNote(thisPos);
        }
        public virtual void RemoveNoteFromBuffer(Vector2 thisPos)
        {
            noteBuffer.RemoveNote(thisPos);
        }
        public virtual void RemoveNoteFromBuffer(int x, int y)
        {
            noteBuffer.RemoveNote(x, y);
        }
        public virtual void ClearNoteBuffer()
        {
            if (noteBuffer != null)
            {
                noteBuffer.ClearNotes();
            }
        }
        /// <summary>
        /// Returns 0 when there is no buffer. Otherwise the cell at pos, truncated to ints, does
        /// the modulation.
        /// </summary>
        public float ModulateNoteVolume(Vector2 pos, float x)
        {
            if (noteBuffer != null)
            {
                return noteBuffer.ModulateNoteVolume(pos, x);
            }
            return 0;
        }
        public void PlayNote(int note, float volume)
        {
            instrument.PlayNote(note, volume);
        }
    }
}
