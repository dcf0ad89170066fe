/*
 * A plain record of one note: its note number, bar, sixteenth and volume, plus an optional screen
 * position. The four-argument constructor leaves screenPos as the default zero vector.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	public class MNote
	{
		public int bar;
		public int sixteenth;
		public float volume;
		public int noteNum;
		public Vector2 screenPos;
		
		public MNote(int thisNoteNum, int thisBar, int thisSixteenth, float thisVolume)
		{
			noteNum = thisNoteNum;
			bar = thisBar;
			sixteenth = thisSixteenth;
			volume = thisVolume;
		}
		
		public MNote(int thisNoteNum, int thisBar, int thisSixteenth, float thisVolume, Vector2 thisScreenPos)
		{
			noteNum = thisNoteNum;
			bar = thisBar;
			sixteenth = thisSixteenth;
			volume = thisVolume;
			screenPos = thisScreenPos;
		}
	}
}
