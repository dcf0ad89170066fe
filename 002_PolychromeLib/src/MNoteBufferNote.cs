using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    /// <summary>
    /// For tracking MNote state in MNoteBuffer
    /// </summary>
    public class MNoteBufferNote
    {
        /// <summary>
        /// Whether or not the MNote is being played (from the perspective of the MNoteBufferNote, not the MusicTimer)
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
