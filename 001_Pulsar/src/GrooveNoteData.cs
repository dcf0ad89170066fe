/*
 * Holds a fixed array of sixteen PSeqNoteData entries for a groove.
 */
using PolychromeLib;

namespace Pulsar
{
    public class GrooveNoteData
    {
        public PSeqNoteData[] sequenceNoteData = new PSeqNoteData[16];

        public GrooveNoteData()
        {

        }
    }
}
