/*
 * Plays one sound cue on a 16-step pattern synced to MusicTimer, either as a single pattern or as
 * a list of child Sequences that advance one per bar. Update acts only when MusicTimer reports the
 * start of a sixteenth note, and it fires the cue when the step at MusicTimer.note16Counter is
 * set. PlayOnce and PlayLooping arm playback, and once-mode turns itself off after the last step
 * or the last child.
 */
using System;
using System.Collections.Generic;

namespace PolychromeLib
{
    /// <summary>
    /// This class contains a bool array of MusicTimer's 16 notes. Each note that is true 
    /// will play the sound to which the Sequence instance is
    /// attached whenever the sequence.Update(AudioManager) method is called, assuming
    /// sequence.Update(AudioManager) is called within the update method of the object integral to gameplay at the 16th note tempo.
    /// 
    /// We call sequence.Update(AudioManager) only when "MusicTimer.startOf16Note == true."
    /// 
    /// The sequenceList is a container of Sequence objects. We need this so we can have multiple
    /// instances of sounds, so the sounds can overlap.
    /// 
    /// If the sequence was longer than 16 notes (the limit of MusicTimer), 
    /// then we can do sequenceList[Index++].Update(AudioManager) when MusicTimer.startOfBar == true. 
    /// </summary>
    public class Sequence
    {
        public string name;
        public bool[] note = new bool[16];
        public bool playingLooping;
        public string cueName;

        public SoundCategory soundCategory;
        public List<Sequence> sequenceList;
        /// <summary>
        /// Index of the child currently playing; −1 means no bar has started since PlayOnce or
        /// construction, and no child is updated while it holds that value.
        /// </summary>
        public int sListcounter = -1;

        public bool useSequenceList;

        public bool playingOnce;

        public float volume = 100f;

        public bool volumeIsChanging;
        public float startVolume;
        public float endVolume;
        public float fadeDuration;
        public double fadeTimePassed;

        public bool perNoteVolume;
        public float[] noteVolume = new float[16];

        /// <summary>
        /// The default pattern has only step 0 set, so the cue sounds once per 16-step cycle.
        /// </summary>
        public Sequence()
        {
            for (int i = 0; i < 16; i++)
            {
                note[i] = false;
            }

            note[0] = true;
        }

        public Sequence(string thisCueName, SoundCategory thisSoundCategory)
        {
            for (int i = 0; i < 16; i++)
            {
                note[i] = false;
            }

            note[0] = true;
            cueName = thisCueName;
            soundCategory = thisSoundCategory;
        }

        public Sequence(string sequenceName, string thisCueName, SoundCategory thisSoundCategory)
        {
            for (int i = 0; i < 16; i++)
            {
                note[i] = false;
            }

            note[0] = true;
            name = sequenceName;
            cueName = thisCueName;
            soundCategory = thisSoundCategory;
        }

        /// <summary>
        /// Builds thisLength children that share the cue. Only the first keeps step 0 set, so by
        /// default the cue sounds at the start of the first bar of each pass, and the other
        /// children stay silent until their steps are edited.
        /// </summary>
        public Sequence(string sequenceName, string thisCueName, SoundCategory thisSoundCategory, int thisLength)
        {
            name = sequenceName;
            useSequenceList = true;
            sequenceList = new List<Sequence>();
            soundCategory = thisSoundCategory;
            for (int i = 0; i < thisLength; i++)
            {
                Sequence newSequence = new Sequence(sequenceName, thisCueName, thisSoundCategory);
                if (i > 0)
                {
                    newSequence.note[0] = false;
                }
                sequenceList.Add(newSequence);

            }
        }

        /// <summary>
        /// Creates an empty child list; children must be added before PlayOnce, which reads the
        /// first entry.
        /// </summary>
        public Sequence(string sequenceName, SoundCategory thisSoundCategory, int thisLength)
        {
            useSequenceList = true;
            sequenceList = new List<Sequence>();
            name = sequenceName;

            soundCategory = thisSoundCategory;
        }

        public Sequence(SoundCategory thisSoundCategory)
        {
            for (int i = 0; i < 16; i++)
            {
                note[i] = false;
            }

            soundCategory = thisSoundCategory;
        }

        public virtual void Update(AudioManager audio)
        {
            if (playingLooping || playingOnce)
            {
                if (MusicTimer.startOf16Note)
                {
                    if (!useSequenceList)
                    {
                        // The current step comes from MusicTimer.note16Counter, which must lie in
                        // 0–15 to index the 16-entry arrays.
                        if (note[MusicTimer.note16Counter])
                        {
                            if (!perNoteVolume)
                            {
                                audio.PlayOnce(cueName);
                            }
                            else
                            {
                                audio.PlayOnce(cueName, noteVolume[MusicTimer.note16Counter]);
                            }
                        }

                        // Once-mode stops after step 15 is handled, so a PlayOnce issued mid-bar
                        // plays only the remaining steps of that bar.
                        if ((MusicTimer.note16Counter == 15) && playingOnce)
                        {
                            playingOnce = false;
                        }
                    }
                    else
                    {
                        if (playingLooping)
                        {
                            PlaySequenceListLooping(audio);
                        }
                        else if (playingOnce)
                        {
                            PlaySequenceListOnce(audio);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Besides arming itself, this restarts list playback: it arms the first child and resets
        /// the counter to −1, so the next bar start moves it to 0.
        /// </summary>
        public void PlayOnce()
        {
            playingOnce = true;
            if (sequenceList != null)
            {
                sequenceList[0].PlayOnce();
                sListcounter = -1;
            }
        }

        public void PlayLooping()
        {
            playingLooping = true;
        }

        /// <summary>
        /// At each bar start the counter advances and wraps, so with three children the order is 0,
        /// 1, 2, 0 and so on. The chosen child is armed for one pass and then updated on every
        /// sixteenth note, including the one that starts the bar.
        /// </summary>
        public void PlaySequenceListLooping(AudioManager audio)
        {
            if (sequenceList != null)
            {
                if (MusicTimer.startOfBar)
                {
                    sListcounter++;

                    if (sListcounter >= sequenceList.Count)
                    {
                        sListcounter = 0;
                    }

                    sequenceList[sListcounter].PlayOnce();
                }

                if (sListcounter != -1)
                {
                    sequenceList[sListcounter].Update(audio);
                }
            }
        }

        public void PlaySequenceListOnce(AudioManager audio)
        {
            if (sequenceList != null)
            {
                if (MusicTimer.startOfBar)
                {
                    sListcounter++;

                    // After the last child, the counter returns to 0 and once-mode ends, so no
                    // child is armed or updated from then on.
                    if (sListcounter >= sequenceList.Count)
                    {
                        sListcounter = 0;
                        playingOnce = false;
                    }

                    if(playingOnce)
                    {
                        sequenceList[sListcounter].PlayOnce();
                    }
                    
                }

                if (playingOnce && sListcounter != -1)
                {
                    sequenceList[sListcounter].Update(audio);
                }
            }
        }

        /// <summary>
        /// Clears only looping; playback started with PlayOnce continues to its end.
        /// </summary>
        public void Stop()
        {
            playingLooping = false;

        }
    }
}
