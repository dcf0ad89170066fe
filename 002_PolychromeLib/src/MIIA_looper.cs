/*
 * A looper AI that ignores added notes until feedback mode is on; after that each note plays at
 * once and is written into the buffer at the current time, and every bar start drains buffer
 * volume.
 */
using Microsoft.Xna.Framework;
namespace PolychromeLib
{
	public class MIIA_looper : MIAI
	{
		private bool feedbackMode;

		private float feedbackVolumeDrain = 3f;

		private float feedbackMinVolume = -30f;

		public MIIA_looper(string thisName, int lengthInBars, int height) : base(thisName, lengthInBars, height)
		{
		}

		public MIIA_looper(string thisName, int lengthInBars, int height, int noteOffset, bool barBuffer) : base(thisName, lengthInBars, height, noteOffset, barBuffer)
		{
		}

		public override void Update()
		{
			base.Update();
			if (MusicTimer.startOfBar && this.feedbackMode)
			{
				// Passes the drain amount and the volume floor, 3 and -30 by default.
				this.noteBuffer.DrainVolume(this.feedbackVolumeDrain, this.feedbackMinVolume);
			}
		}

		public override void AddNote(int noteNum)
		{
			if (this.feedbackMode)
			{
				this.instrument.PlayNote(noteNum);
				// Buffer rows run top-down: with 16 rows, note 3 goes to row 12, and playback maps
				// row 12 back to note 3.
				int corrNoteNum = (int)this.noteBuffer.notesSize.Y - noteNum - 1;
				this.noteBuffer.AddNoteNow(corrNoteNum);
			}
		}

		public override void AddNote(int noteNum, Vector2 thisScreenPos)
		{
			if (this.feedbackMode)
			{
				this.instrument.PlayNote(noteNum);
				int corrNoteNum = (int)this.noteBuffer.notesSize.Y - noteNum - 1;
				this.noteBuffer.AddNoteNow(corrNoteNum);
			}
		}

		public void InitializeFeedbackMode()
		{
			this.feedbackMode = true;
		}

		public void InitializeFeedbackMode(float drain, float minVolume)
		{
			this.feedbackMode = true;
			this.feedbackVolumeDrain = drain;
			this.feedbackMinVolume = minVolume;
		}
	}
}
