/*
 * Static registry that records and replays several instruments together.
 * AddInstrumentToRecordingList pairs each instrument with its own MIRecording and returns their
 * shared index. startRecording and stopRecording begin and end a take on all of them, and
 * addRecordedNote routes notes by that index. While playback is on, Update drives every recording
 * each frame. Initialize must be called first, because the lists are created there.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public static class MInstrumentRecorder
    {
        /// <summary>
        /// instruments and recordings are parallel lists: index i of each belongs to the same
        /// instrument, which is why the loops index both with i.
        /// </summary>
        static List<MInstrument> instruments;
        static List<MIRecording> recordings;
        public static bool recordingOn = false;
        public static bool playingRecordingOn = false;

        public static void Initialize()
        {
            instruments = new List<MInstrument>();
            recordings = new List<MIRecording>();
        }

        public static void Update()
        {
            if (playingRecordingOn == true)
            {
                UpdatePlayback();
            }
        }

        static void UpdatePlayback()
        {
            for (int i = 0; i < recordings.Count; i += 1)
            {
                recordings[i].UpdatePlayback();
            }
        }

        /// <summary>
        /// Stamps every recording with the current bar, so notes added during this take are stored
        /// relative to it.
        /// </summary>
        public static void startRecording()
        {
            recordingOn = true;

            for (int i = 0; i < recordings.Count; i += 1)
            {
                recordings[i].startingBar = MusicTimer.bar;
                instruments[i].StartRecording();
            }

        }
        public static void stopRecording()
        {
            recordingOn = false;
            for (int i = 0; i < recordings.Count; i += 1)
            {
                recordings[i].EndRecording();
            }
        }

        public static void startPlayback()
        {
            playingRecordingOn = true;
        }

        /// <summary>
        /// Places every recording at thisBar and rewinds it. The parameterless overload only sets
        /// the flag and continues from where each recording stopped.
        /// </summary>
        public static void startPlayback(int thisBar)
        {
            playingRecordingOn = true;

            for (int i = 0; i < recordings.Count; i += 1)
            {
                recordings[i].startingBar = thisBar;
                recordings[i].InitializeRecording();
            }
        }
        public static void stopPlayback()
        {
            playingRecordingOn = false;
        }

        /// <summary>
        /// recordingID is the index returned by AddInstrumentToRecordingList.
        /// </summary>
        public static void addRecordedNote(int recordingID, int noteNum, int bar, int sixteenth, float volume)
        {
            recordings[recordingID].AddNote(new MNote(noteNum, bar, sixteenth, volume));
        }
        public static void addRecordedNote(int recordingID, int noteNum, int bar, int sixteenth, float volume, Vector2 screenPos)
        {
            recordings[recordingID].AddNote(new MNote(noteNum, bar, sixteenth, volume, screenPos));
        }

        /// <summary>
        /// Returns the new entry's index.
        /// </summary>
        public static int AddInstrumentToRecordingList(MInstrument thisInstrument)
        {
            instruments.Add(thisInstrument);
            recordings.Add(new MIRecording(thisInstrument));

            return instruments.Count - 1;
        }
    }
}
