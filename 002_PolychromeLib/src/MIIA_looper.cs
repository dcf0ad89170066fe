using Microsoft.Xna.Framework;
namespace PolychromeLib
{
	// Token: 0x02000099 RID: 153
	public class MIIA_looper : MIAI
	{
		// Token: 0x04000775 RID: 1909
		private bool feedbackMode;

		// Token: 0x04000776 RID: 1910
		private float feedbackVolumeDrain = 3f;

		// Token: 0x04000777 RID: 1911
		private float feedbackMinVolume = -30f;

		// Token: 0x06000654 RID: 1620 RVA: 0x00026BAC File Offset: 0x00024DAC
		public MIIA_looper(string thisName, int lengthInBars, int height) : base(thisName, lengthInBars, height)
		{
		}

		// Token: 0x06000655 RID: 1621 RVA: 0x00026BB7 File Offset: 0x00024DB7
		public MIIA_looper(string thisName, int lengthInBars, int height, int noteOffset, bool BarPerNote) : base(thisName, lengthInBars, height, noteOffset, BarPerNote)
		{
		}

		// Token: 0x06000656 RID: 1622 RVA: 0x00026BC6 File Offset: 0x00024DC6
		public override void Update()
		{
			base.Update();
			// In feedback mode the whole buffer loses feedbackVolumeDrain volume each bar, floored
			// at feedbackMinVolume, so recorded notes fade as they repeat.
			if (MusicTimer.startOfBar && this.feedbackMode)
			{
				this.noteBuffer.DrainVolume(this.feedbackVolumeDrain, this.feedbackMinVolume);
			}
		}

		// Token: 0x06000657 RID: 1623 RVA: 0x00026BF4 File Offset: 0x00024DF4
		public override void AddNote(int noteNum)
		{
			// Outside feedback mode, input notes are neither played nor recorded by this override.
			if (this.feedbackMode)
			{
				this.instrument.PlayNote(noteNum);
				// Buffer rows run top to bottom, opposite to note numbers: with height 12, note 0
				// is stored in row 11. The buffer flips it back on playback.
				int corrNoteNum = (int)this.noteBuffer.notesSize.Y - noteNum - 1;
				this.noteBuffer.AddNoteNow(corrNoteNum);
			}
		}

		// Token: 0x06000658 RID: 1624 RVA: 0x00026C38 File Offset: 0x00024E38
		public override void AddNote(int noteNum, Vector2 thisScreenPos)
		{
			// The screen position is not used; this behaves the same as AddNote(int).
			if (this.feedbackMode)
			{
				this.instrument.PlayNote(noteNum);
				int corrNoteNum = (int)this.noteBuffer.notesSize.Y - noteNum - 1;
				this.noteBuffer.AddNoteNow(corrNoteNum);
			}
		}

		// Token: 0x06000659 RID: 1625 RVA: 0x00026C7F File Offset: 0x00024E7F
		public void InitializeFeedbackMode()
		{
			this.feedbackMode = true;
		}

		// Token: 0x0600065A RID: 1626 RVA: 0x00026C8A File Offset: 0x00024E8A
		public void InitializeFeedbackMode(float drain, float minVolume)
		{
			this.feedbackMode = true;
			this.feedbackVolumeDrain = drain;
			this.feedbackMinVolume = minVolume;
		}
	}
}
