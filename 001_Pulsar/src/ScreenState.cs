namespace Pulsar
{
    /// <summary>
    /// Describes the transition state of a screen.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Screens move from TransitionOn to Active, then TransitionOff to Hidden.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
