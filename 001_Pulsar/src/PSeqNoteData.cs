namespace Pulsar
{
    /// <summary>
    /// The saved energies of one row's 32 steps; 0 means no note.
    /// </summary>
    public class PSeqNoteData
    {
        public float[] noteEnergyData = new float[32];
    }
}
