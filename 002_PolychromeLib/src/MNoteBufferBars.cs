/*
 * A note grid with one column per bar and one row per pitch; each Update advances the bar on bar
 * starts and, on the sixteenth-note step noteToCheck, plays every lit row of one column through
 * the AI.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib {
	public class MNoteBufferBars : MNoteBuffer {
		public int noteOffset;

		private int noteToCheck;

		private int barToCheck;

		public MNoteBufferBars(int length, int height, int thisNoteOffset, MIAI thisAi) : base(length, height, thisAi) {
			this.notesSize = new Vector2(length, height);
			this.notes = new MNoteBufferNote[(int)this.notesSize.X, (int)this.notesSize.Y];
			for (int i = 0; i < this.notesSize.X; i++) {
				for (int j = 0; j < this.notesSize.Y; j++) {
					this.notes[i, j] = new MNoteBufferNote();
				}
			}
			this.noteOffset = thisNoteOffset;
			this.noteToCheck = this.noteOffset;
			if (this.noteToCheck < 0) {
				// A negative offset counts back from step 16: offset -2 checks step 14.
				this.noteToCheck += 16;
			}
		}

		public override void Update() {
			if (MusicTimer.startOfBar) {
				barCounter++;
				if (barCounter == lengthBars) {
					barCounter = 0;
				}
			}
			if (!MusicTimer.startOf16Note || MusicTimer.note16Counter != this.noteToCheck) {
				return;
			}
			if (this.noteOffset >= 0) {
				for (int i = 0; i < notesSize.Y; i++) {
					if (this.notes[this.barCounter, i].on) {
						ai.PlayNote((int)notesSize.Y - i - 1, notes[barCounter, i].volume);
					}
				}
				return;
			}
			// With a negative offset the next bar's column plays, wrapping from the last bar to
			// bar 0, so with offset -2 its notes sound at step 14 of the bar before.
			this.barToCheck = this.barCounter + 1;
			if (this.barToCheck >= this.lengthBars) {
				this.barToCheck = 0;
			}
			for (int j = 0; j < this.notesSize.Y; j++) {
				if (this.notes[this.barToCheck, j].on) {
					this.ai.PlayNote((int)this.notesSize.Y - j - 1, this.notes[this.barToCheck, j].volume);
				}
			}
		}
	}
}
