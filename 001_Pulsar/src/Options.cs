namespace Pulsar
{
    /// <summary>
    /// The player's choices, shared by every screen. musicVolume is kept by StorageHandler.
    /// </summary>
    public static class Options
    {
        public static int numberOfLevels = 7;
        public static int selectedTrack = 1;
        public static int level = 1;
        /// <summary>
        /// The controller that pressed Start, as a PlayerIndex number (0 is player one).
        /// </summary>
        public static int playerID = 0;
        public static float musicVolume = 1.0f;
        public static PlayMode playMode = PlayMode.loopBuilder;

        /// <summary>
        /// Each track is played on the sound set (level) of the same number.
        /// </summary>
        public static void AssignLevelBasedOnSelectedTrack()
        {
            level = selectedTrack;
        }
    }
}
