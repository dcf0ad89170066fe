/*
 * Records one instrument's notes as bar and sixteenth positions, then plays them back in step with
 * the static MusicTimer. During a take, AddNote collects notes relative to startingBar.
 * EndRecording sorts them into an array, rewinds and tells the instrument to stop. UpdatePlayback
 * then walks that array with nextNote as a cursor, handing each due note to the instrument.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class MIRecording
    {
        private string _name;
        List<MNote> noteList;
        MNote[] noteArray;
        public int startingBar;
        int nextNote;
        bool moreNotesToCheck = true;
        bool noMoreNotes;
        MInstrument instrument;

        public MIRecording(MInstrument thisInstrument)
        {
            instrument = thisInstrument;
            noteList = new List<MNote>();
        }
        public MIRecording(string thisName)
        {
            _name = thisName;
        }
        public void UpdatePlayback()
        {
            // Nothing to do before EndRecording has built the array or once every note has played.
            if (noMoreNotes || noteArray == null || nextNote >= noteArray.Length)
                return;

            moreNotesToCheck = true;

            // Plays every note scheduled for the current bar and sixteenth. Because the array is
            // sorted by bar then sixteenth, the first mismatch ends the check for this frame.
            // Example: with startingBar 4, a note stored as bar 1, sixteenth 3 plays when
            // MusicTimer.bar is 5 and note16Counter is 3.
            while (MusicTimer.startOf16Note && moreNotesToCheck)
            {
                if (noteArray[nextNote].bar + startingBar == MusicTimer.bar && noteArray[nextNote].sixteenth == MusicTimer.note16Counter)
                {
                    instrument.playRecordedNote(noteArray[nextNote]);

                    nextNote++;
                    if (nextNote >= noteArray.Length)
                    {
                        noMoreNotes = true;
                        return;
                    }
                }
                else
                {
                    moreNotesToCheck = false;
                }
            }
        }

        /// <summary>
        /// Rewinds playback to the first note.
        /// </summary>
        public void InitializeRecording()
        {
            nextNote = 0;
            noMoreNotes = false;
        }

        public void AddNote(MNote thisNote)
        {
            // Bars are stored relative to startingBar, so playback can later place the take at any
            // bar.
            thisNote.bar -= startingBar;
            noteList.Add(thisNote);
        }

        public void EndRecording()
        {
            ConvertNoteListToNoteArray();
            InitializeRecording();
            instrument.StopRecording();
        }

        /// <summary>
        /// Leaves noteList empty afterward so the next take starts fresh.
        /// </summary>
        void ConvertNoteListToNoteArray()
        {
            SortNoteList();

            noteArray = new MNote[noteList.Count];
            for (int i = 0; i < noteList.Count; i += 1)
            {
                noteArray[i] = noteList[i];
            }
            noteList = new List<MNote>();
        }

        void SortNoteList()
        {
            noteList.Sort(delegate(MNote a, MNote b)
            {
                int result = a.bar.CompareTo(b.bar);
                if (result != 0)
                    return result;

                return a.sixteenth.CompareTo(b.sixteenth);
            });
        }

    }
}
