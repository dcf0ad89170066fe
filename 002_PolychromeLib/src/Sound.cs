/*
 * Plays an audio cue either immediately or held until the next bar starts, and tracks the cues it
 * started so that stopped ones are disposed. PlayQueued marks the sound queued and registers it
 * with the AudioManager. Update then waits for MusicTimer.startOfBar, starts cueName and moves to
 * playingLooping.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    //Sound:
    //Serves as a DrumCell or Instrument track or sample, relying on
    // basic Sounds
    public class Sound
    {
        public int length = 1;
        /// <summary>
        /// Set only by the sequence constructor, which divides length by it to count cues.
        /// </summary>
        int cueLengthPerCue = 4;
        public string _name;

        SoundState state = SoundState.dormant;

        AudioManager audioManager;
        public string cueName;
        float volume = 100f;

        /// <summary>
        /// Each Cue returned by PlayAndGetCue stays here until it reports IsStopped, and is then
        /// disposed and removed.
        /// </summary>
        List<Cue> cuesPlaying = new List<Cue>();
        public int barCount;
        bool queuedToStop;
        bool useCueSequence;
        List<String> cueSequence = new List<String>();
        int curSeqCueIndex;

        //SCRIPT
        bool volIsChanging;
        float fadeStartVol;
        float fadeEndVol;
        float fadeDuration;
        double fadeTimePassed;

        public Sound(AudioManager thisAudioManager, string thisName)
        {
            cueName = thisName;
            _name = thisName;
            audioManager = thisAudioManager;
        }

        public Sound(AudioManager thisAudioManager, string thisName, int thisLength)
        {
            cueName = thisName;
            _name = thisName;
            length = thisLength;
            audioManager = thisAudioManager;
        }

        public Sound(AudioManager thisAudioManager, string thisName, int thisLength, int thisCueLength)
        {
            audioManager = thisAudioManager;
            _name = thisName;
            useCueSequence = true;
            length = thisLength;
            cueLengthPerCue = thisCueLength;

            //This is assuming that sounds in a cue sequence are each
            // represented by a cue which has their naming conventions
            // with a "_#" suffix, where # is 0 to length - 1;
            for (int i = 0; i < length / cueLengthPerCue; i++)
            {
                // The count uses integer division: length 16 with 4 per cue adds four names, _0 to
                // _3, while length 6 with 4 per cue adds only _0.
                cueSequence.Add(thisName + "_" + i);
            }
            // A queued play starts the sequence with its first cue.
            cueName = thisName + "_0";
        }

        public void Update()
        {
            if (state == SoundState.queued)
            {
                // Starting only when startOfBar is true keeps queued sounds aligned to bar
                // boundaries. Until then the state stays queued and the next Update checks again.
                if (MusicTimer.startOfBar)
                {
                    // The cue started here joins cuesPlaying like any other, and barCount restarts
                    // at 0.
                    cuesPlaying.Add(audioManager.PlayAndGetCue(cueName));
                    state = SoundState.playingLooping;
                    barCount = 0;
                }
            }
            else if (state == SoundState.playing)
            {
                UpdateCuesPlayingList();
            }
            else if (state == SoundState.playingLooping)
            {
                UpdateCuesPlayingList();
            }
            else if (state == SoundState.dormant)
            {
                //nothin
            }

            // Runs in every state, so stopped cues are cleaned up even while dormant or queued. In
            // the playing states the list is swept twice per call.
            UpdateCuesPlayingList();
        }

        void UpdateCuesPlayingList()
        {
            if (cuesPlaying.Count > 0)
            {
                for (int i = 0; i < cuesPlaying.Count; i++)
                {
                    if (cuesPlaying[i].IsStopped)
                    {
                        cuesPlaying[i].Dispose();
                        cuesPlaying.RemoveAt(i);
                    }
                }
            }
        }

        public void Play()
        {
            if (!useCueSequence)
            {
                // Plays by _name directly. Unlike PlayQueued, it neither changes state nor
                // registers with the audio manager, and sounds built with a cue sequence play
                // nothing here.
                cuesPlaying.Add(audioManager.PlayAndGetCue(_name));
            }
        }

        public void PlayQueued()
        {
            state = SoundState.queued;
            audioManager.AddActiveSound(this);
        }

        public void PlayLoopingNow()
        {
        }

        public void PlayLoopingQueued()
        {
        }

        public void StopNow()
        {
        }

        public void Stop()
        {
        }

        public void StopQueued()
        {
        }

        public void SetVolume(float thisVolume)
        {
            volume = thisVolume;
        }

        public void VolumeFade()
        {
        }

    }
}
