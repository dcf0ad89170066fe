/*
 * Holds a fixed array of eight save-slot note entries.
 */
using System.Xml.Serialization;


namespace Pulsar
{
    public class SceneNoteData
    {
        public SceneSaveSlotData[] SaveSlotNoteData = new SceneSaveSlotData[8];
    }
}
