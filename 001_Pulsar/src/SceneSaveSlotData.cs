namespace Pulsar
{
    /// <summary>
    /// One save slot of a scene; only GrooveNoteData[0] is written by SaveGrooveScreen.
    /// </summary>
    public class SceneSaveSlotData
    {
        public bool hasSavedData;
        public GrooveNoteData[] GrooveNoteData = new GrooveNoteData[4];
    }
}
