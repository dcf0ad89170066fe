/*
 * Loads XACT audio projects (engine, wave bank and sound bank) and plays cues from them. There are
 * three ways to set it up: a single main bank pair through Initialize, a separate UI bank pair, or
 * several numbered bank pairs through InitializeMultiBank followed by AddSoundBank. Update must
 * run every frame so registered sounds and the XACT engine advance. ShutdownAudio disposes
 * everything in dependency order. The owned MusicTimer is started with the project's bpm on each
 * Initialize call. Its bar and note positions are static and shared with the music classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public class AudioManager
    {
        /// <summary>
        /// Reinitialised with the bpm by each Initialize overload; its position values are static,
        /// so other classes read them through MusicTimer directly.
        /// </summary>
        public MusicTimer musicTimer = new MusicTimer();
        public float bpm = 180;

        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public SoundBank soundBank;

        /// <summary>
        /// Used only after InitializeMultiBank; slot i is filled by AddSoundBank(i, ...) and read
        /// by PlayOnce(Sound, int).
        /// </summary>
        public WaveBank[] waveBanks;
        public SoundBank[] soundBanks;
        public bool useMultipleBanks;

        /// <summary>
        /// Filled by the two-argument Initialize or by AddSoundBankUI, and played only through
        /// PlayOnceUI.
        /// </summary>
        public WaveBank waveBankUI;
        public SoundBank soundBankUI;

        /// <summary>
        /// Handle to the XACT category named Music, looked up after each engine creation and used
        /// by SetMusicVolume.
        /// </summary>
        AudioCategory musicCategory;

        public Color[] audioColors = new Color[15];

        /// <summary>
        /// Sounds registered with AddActiveSound; each gets Update called once per
        /// AudioManager.Update, in insertion order.
        /// </summary>
        List<Sound> ActiveSounds = new List<Sound>();

        public Sound testElementSound;

        bool useStreamingWaveBank;

        /// <summary>
        /// Disposing the old banks and engine before building new ones lets this be called again to
        /// switch audio projects. The engine is built first because both bank constructors take it.
        /// The bank files always use the fixed names Wave Bank.xwb and Sound Bank.xsb inside
        /// audioLocation.
        /// </summary>
        public void Initialize(float thisBpm, string audioLocation, string xgsName)
        {
            if (waveBank != null)
            { waveBank.Dispose(); }
            if (soundBank != null)
            { soundBank.Dispose(); }
            if (audioEngine != null)
            { audioEngine.Dispose(); }

            waveBank = null;
            soundBank = null;
            audioEngine = null;

            audioEngine = new AudioEngine(audioLocation + xgsName + ".xgs");
            waveBank = new WaveBank(audioEngine, audioLocation + "Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, audioLocation + "Sound Bank.xsb");


            musicCategory = audioEngine.GetCategory("Music");
            bpm = thisBpm;
            musicTimer.Initialize(bpm);
        }
        /// <summary>
        /// Streaming variant: the wave bank is loaded whole, as MonoGame cannot stream XACT on desktop.
        /// </summary>
        public void Initialize(float bpm, string audioLocation, string xgsName, bool streaming)
        {
            if (waveBank != null)
            { waveBank.Dispose(); }
            if (soundBank != null)
            { soundBank.Dispose(); }
            if (audioEngine != null)
            { audioEngine.Dispose(); }

            waveBank = null;
            soundBank = null;
            audioEngine = null;

            audioEngine = new AudioEngine(audioLocation + xgsName + ".xgs");
            waveBank = new WaveBank(audioEngine, audioLocation + "Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, audioLocation + "Sound Bank.xsb");


            musicCategory = audioEngine.GetCategory("Music");
            this.bpm = bpm;
            musicTimer.Initialize(bpm);
            // Calling engine Update once after loading lets the wave bank start preparing.
            audioEngine.Update();
        }

        /// <summary>
        /// Loads into the UI bank pair instead of waveBank and soundBank. It starts the timer with
        /// the bpm field's current value (180 unless changed) rather than taking one.
        /// </summary>
        public void Initialize(string audioLocation, string xgsName)
        {
            audioEngine = new AudioEngine(audioLocation + xgsName + ".xgs");
            waveBankUI = new WaveBank(audioEngine, audioLocation + "Wave Bank.xwb");
            soundBankUI = new SoundBank(audioEngine, audioLocation + "Sound Bank.xsb");


            musicCategory = audioEngine.GetCategory("Music");
            musicTimer.Initialize(bpm);
            
        }

        /// <summary>
        /// The arrays are sized here, so every later AddSoundBank ID must lie between 0 and
        /// numberOfBanks - 1. Only the engine and music category are created; the banks come from
        /// AddSoundBank.
        /// </summary>
        public void InitializeMultiBank(int numberOfBanks, string audioLocation, string xgsName)
        {
            useMultipleBanks = true;
            waveBanks = new WaveBank[numberOfBanks];
            soundBanks = new SoundBank[numberOfBanks];

            if (waveBank != null)
            { waveBank.Dispose(); }
            if (soundBank != null)
            { soundBank.Dispose(); }
            if (audioEngine != null)
            { audioEngine.Dispose(); }

            waveBank = null;
            soundBank = null;
            audioEngine = null;

            audioEngine = new AudioEngine(audioLocation + xgsName + ".xgs");
            musicCategory = audioEngine.GetCategory("Music");
        }

        /// <summary>
        /// Needs the engine from an earlier initialise call. Unlike the single-bank path, file
        /// names are passed without extension, and .xwb and .xsb are appended.
        /// </summary>
        public void AddSoundBank(int ID, string audioLocation, string waveBankName, string soundBankName)
        {
            waveBanks[ID] = new WaveBank(audioEngine, audioLocation + waveBankName + ".xwb");
            soundBanks[ID] = new SoundBank(audioEngine, audioLocation + soundBankName + ".xsb");
        }
        /// <summary>
        /// Uses the fixed bank file names; xgsName is not read.
        /// </summary>
        public void AddSoundBankUI(string audioLocation, string xgsName)
        {
            waveBankUI = new WaveBank(audioEngine, audioLocation + "Wave Bank.xwb");
            soundBankUI = new SoundBank(audioEngine, audioLocation + "Sound Bank.xsb");
        }
        /// <summary>
        /// XACT advances cues and bank loading only when the engine's Update runs, so this must be
        /// called every frame. Active sounds are updated first, and elapsedTimeLastFrame is not
        /// used here.
        /// </summary>
        public void Update(double elapsedTimeLastFrame)
        {
            UpdateActiveSounds();
            if (audioEngine != null)
                audioEngine.Update();
        }

        void UpdateActiveSounds()
        {
            for (int i = 0; i < ActiveSounds.Count; i++)
            {
                ActiveSounds[i].Update();
            }
        }

        /// <summary>
        /// Fetches a fresh cue from the main sound bank on each call and plays it without keeping a
        /// reference; a null name plays nothing.
        /// </summary>
        public void PlayOnce(string cueName)
        {
            if (cueName != null)
            {
                Cue thisCue = soundBank.GetCue(cueName);
                thisCue.Play();
            }
        }
        /// <summary>
        /// The variable is set before Play so the cue starts at that volume; this relies on the cue
        /// defining a variable named Volume.
        /// </summary>
        public void PlayOnce(string cueName, float volume)
        {
            if (cueName != null)
            {
                Cue thisCue = soundBank.GetCue(cueName);
                thisCue.SetVariable("Volume", volume);
                thisCue.Play();
            }
        }
        public void PlayOnce(Sound thisSound)
        {

            Cue thisCue = soundBank.GetCue(thisSound.cueName);
            thisCue.Play();
        }

        /// <summary>
        /// sBankID picks a slot filled by AddSoundBank.
        /// </summary>
        public void PlayOnce(Sound thisSound, int sBankID)
        {
            Cue thisCue = soundBanks[sBankID].GetCue(thisSound.cueName);
            thisCue.Play();
        }

        public void PlayOnceUI(string cueName)
        {
            if (cueName != null)
            {
                Cue thisCue = soundBankUI.GetCue(cueName);
                thisCue.Play();
            }
        }

        /// <summary>
        /// Returns the playing cue so the caller can stop or adjust it later, or null when cueName
        /// is null.
        /// </summary>
        public Cue PlayAndGetCue(string cueName)
        {
            if (cueName != null)
            {
                Cue thisCue = soundBank.GetCue(cueName);
                thisCue.Play();
                return thisCue;
            }
            return null;
        }
        /// <summary>
        /// Plays nothing unless RandomNumber.PercentChance passes; otherwise picks one name
        /// uniformly, so with three names each gets a third of the plays that happen.
        /// </summary>
        public void PlayRandom(List<string> randomCues, int percentChance)
        {
            if (RandomNumber.PercentChance(percentChance) == true)
            {
                int randomIndex = RandomNumber.random.Next(randomCues.Count);
                Cue thisCue = soundBank.GetCue(randomCues[randomIndex]);
                thisCue.Play();
            }
        }

        /// <summary>
        /// Same as the int overload but takes a fractional chance.
        /// </summary>
        public void PlayRandom(List<string> randomCues, float percentChance)
        {
            if (RandomNumber.PercentChance(percentChance) == true)
            {
                int randomIndex = RandomNumber.random.Next(randomCues.Count);
                Cue thisCue = soundBank.GetCue(randomCues[randomIndex]);
                thisCue.Play();
            }
        }

        public void ChangeVolume(Sequence thisSequence, float startVolume, float endVolume, float time)
        {

        }

        /// <summary>
        /// Linear fade driven by elapsed time in the same unit as fadeDuration. Example: start 0,
        /// end 1, duration 2000 and 500 passed give percent 0.25 and volume 0.25.
        /// </summary>
        public void UpdateVolume(Sequence thisSequence, double elapsedTimeLastFrame)
        {
            if (thisSequence.volumeIsChanging == true)
            {
                thisSequence.fadeTimePassed += elapsedTimeLastFrame;
                float delta = thisSequence.endVolume - thisSequence.startVolume;
                float percent = (float)thisSequence.fadeTimePassed / thisSequence.fadeDuration;

                thisSequence.volume = thisSequence.startVolume + (delta * percent);
                // The last step lands on endVolume exactly.
                if (thisSequence.fadeTimePassed >= thisSequence.fadeDuration)
                {
                    thisSequence.volume = thisSequence.endVolume;
                    thisSequence.volumeIsChanging = false;
                }

            }
        }

        /// <summary>
        /// Disposes the UI, numbered and main banks before the engine they were created from, then
        /// nulls the main fields so SetMusicVolume sees no engine.
        /// </summary>
        public void ShutdownAudio()
        {
            if (soundBankUI != null) { soundBankUI.Dispose(); }
            if (waveBankUI != null) { waveBankUI.Dispose(); }
            if (soundBanks != null) { foreach (SoundBank bank in soundBanks) if (bank != null) bank.Dispose(); }
            if (waveBanks != null) { foreach (WaveBank bank in waveBanks) if (bank != null) bank.Dispose(); }
            if (soundBank != null) { soundBank.Dispose(); }
            soundBank = null;
            if (waveBank != null) { waveBank.Dispose(); }
            waveBank = null;
            if (audioEngine != null) { audioEngine.Dispose(); }
            audioEngine = null;
        }

        /// <summary>
        /// Skipped without an engine, because musicCategory is only set once an engine has been
        /// created.
        /// </summary>
        public void SetMusicVolume(float musicVolume)
        {
            
            if (audioEngine != null)
            {
                musicCategory.SetVolume(musicVolume);
                
            }
        }
        /// <summary>
        /// Duplicates are not checked, so adding the same sound twice makes it update twice per
        /// frame.
        /// </summary>
        public void AddActiveSound(Sound thisSound)
        {
            ActiveSounds.Add(thisSound);
        }
        }
}
