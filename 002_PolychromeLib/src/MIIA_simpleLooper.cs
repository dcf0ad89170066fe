/*
 * Replays one cue at the start of every bar while switched on: AddNote turns it on,
 * ClearNoteBuffer turns it off.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class MIIA_simpleLooper : MIAI
    {
        string cueName;
        AudioManager audio;
        bool on;
        public MIIA_simpleLooper(string thisName, string thisCueName, AudioManager thisAudioManager)
            : base(thisName)
        {
            cueName = thisCueName;
            audio = thisAudioManager;
        }
        public override void Update()
        {
            // startOfBar is a static flag set by MusicTimer.Update, so this must run after the
            // timer in the same frame to see it.
            if (on && MusicTimer.startOfBar == true) { audio.PlayOnce(cueName); }
        }

        public override void AddNote()
        {
            on = true;
        }

        public override void ClearNoteBuffer()
        {
            on = false;
        }
    }
}
