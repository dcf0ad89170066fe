/*
 * Wraps a fixed set of named audio cues as one instrument and plays notes by index through
 * AudioManager. After AddToRecordingList gets an ID from MInstrumentRecorder and StartRecording
 * sets the flag, each PlayNote also records the note with the current MusicTimer bar and
 * sixteenth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    public class MInstrument
    {
        public string _name;
        public string[] cueNames;

        AudioManager audio;
        int recordingID;
        bool currentlyRecording;

        public MInstrument(AudioManager thisAudio, int thisManyCues)
        {
            this.audio = thisAudio;
            // Entries start null and must be filled through the public cueNames array before
            // PlayNote uses them.
            cueNames = new string[thisManyCues];
        }

        public MInstrument(AudioManager thisAudio, int thisManyCues, string prefix)
        {
            _name = prefix;
            this.audio = thisAudio;
            cueNames = new string[thisManyCues];
            // A prefix p with 3 cues yields p_0, p_1 and p_2.
            for (int i = 0; i < thisManyCues; i++)
            {
                cueNames[i] = prefix + "_" + i;
            }
        }

        public void PlayNote(int thisNote)
        {
            audio.PlayOnce(cueNames[thisNote]);

            if (currentlyRecording)
            {
                // This overload records a volume of 0f, not the volume the cue actually played at.
                recordNote(recordingID, thisNote, MusicTimer.bar,
                    MusicTimer.note16Counter, 0f);
            }
        }

        public void PlayNote(int thisNote, float thisVolume)
        {
            audio.PlayOnce(cueNames[thisNote], thisVolume);

            if (currentlyRecording)
            {
                recordNote(recordingID, thisNote, MusicTimer.bar,
                    MusicTimer.note16Counter, thisVolume);
            }
        }


        public void PlayRandomNote(float thisVolume)
        {
            // Random notes go straight to the audio manager and are never recorded.
            audio.PlayOnce(cueNames[RandomNumber.RandomInt(0, cueNames.Length - 1)],
                thisVolume);
        }

        //Recording Note functions:

        public void AddToRecordingList()
        {
            recordingID = MInstrumentRecorder.AddInstrumentToRecordingList(this);
        }

        public void StartRecording()
        {
            // recordingID stays 0 unless AddToRecordingList ran first, so notes would be passed to
            // the recorder with ID 0.
            currentlyRecording = true;
        }
        public void StopRecording()
        {
            currentlyRecording = false;
        }

        void recordNote(int recordingID, int noteNum, int bar, int sixteenth,
            float volume)
        {
            MInstrumentRecorder.addRecordedNote(recordingID, noteNum, bar,
                sixteenth, volume);
        }
        void recordNote(int recordingID, int noteNum, int bar, int sixteenth,
            float volume, Vector2 screenPos)
        {
            MInstrumentRecorder.addRecordedNote(recordingID, noteNum, bar,
                sixteenth, volume, screenPos);
        }

        public void playRecordedNote(MNote note)
        {
            // Replays through PlayNote, so while recording is on, replayed notes are recorded
            // again.
            PlayNote(note.noteNum, note.volume);
        }
    }
}
