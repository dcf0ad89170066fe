using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    /// <summary>
    /// For tracking MusicNote state in MusicNoteBuffer
    /// </summary>
    public class MNoteBufferNote
    {
        /// <summary>
        /// Whether or not the MusicNote is being played (from the perspective of the MNoteBufferNote, not the MusicTicker)
        /// </summary>
        public bool on;
        /// <summary>
        /// Current (relative) volume for this note
        /// </summary>
        public float volume;

        private float maxVolume;
        private float minVolume = -16;

        public Vector2 screenPos;

        /// <summary>
        /// The volume is held between -16 and maxVolume; maxVolume is never set here, so it stays
        /// at 0 and volume cannot rise above 0.
        /// </summary>
        public float ModulateVolume(float x)
        {
            volume = volume + x;

            volume = MathHelper.Clamp(volume, minVolume, maxVolume);

            return volume;
        }

        public void ResetVolume()
        {
            volume = 0f;
        }
    }
}
