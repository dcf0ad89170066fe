/*
 * Plays each added note immediately on the instrument instead of storing it, and the parameterless
 * overload plays note 0.
 */
namespace PolychromeLib
{
    public class MIIA_playOnce : MIAI
    {
        public MIIA_playOnce(string thisName) : base(thisName)
        {
        }

        public override void AddNote(int noteNum)
        {
            instrument.PlayNote(noteNum);
        }

        public override void AddNote()
        {
            instrument.PlayNote(0);
        }
    }
}
