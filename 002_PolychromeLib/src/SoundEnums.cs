/*
 * Declares the categories a sound can be filed under and the four playback states a sound moves
 * through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
    public enum SoundCategory { beat, percussion, bass, synth, vox, guitar, keyboard, fx, brass, wind, strings, riff, loop, mixed, oneshot, cymbal, kickDrum, Instrument, sequence, Music};
    public enum SoundState { queued, playing, playingLooping, dormant}
}
