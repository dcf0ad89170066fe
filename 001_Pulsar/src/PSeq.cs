using System.Collections.Generic;
using System.Linq;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Pulsar {
	/// <summary>
	/// The 32 notes are split across two 16 step sequences. pnotes 0-15 map to sequenceList[0], and
	/// 16-31 map to sequenceList[1].
	/// </summary>
	public class PSeq : Sequence {
		int ID;
		GameplayScreen game;
		public int noteDur = 16;
		public PNote[] pnotes = new PNote[32];

		public PSeq(string thisCueName, int noteDuration, int thisID, GameplayScreen thisGame) {
			name = thisCueName;
			ID = thisID;
			game = thisGame;
			cueName = thisCueName;
			useSequenceList = true;
			sequenceList = new List<Sequence>();
			soundCategory = SoundCategory.Instrument;
			noteDur = noteDuration;

			//Set up 2 sequences
			for (int i = 0; i < 2; i++) {
				Sequence seq = new Sequence("slist " + thisCueName, thisCueName, soundCategory);
				seq.perNoteVolume = true;
				//There are 16 notes in each sequence
				seq.note[0] = false;
				sequenceList.Add(seq);
			}

			//32 notes per pSequence
			for (int i = 0; i < 32; i++) {
				pnotes[i] = new PNote();
			}
		}

		public override void Update(AudioManager audio) {
			base.Update(audio);

			CheckForPlayingNotesInAdvance();

			//Update note energies and volumes
			if (MusicTimer.startOfBar == true && Options.playMode == PlayMode.feedback) {
				for (int i = 0; i < 32; i++) {
					pnotes[i].Update();

					if (i < 16) {
						sequenceList[0].noteVolume[i] = pnotes[i].volume;
					}
					else {
						sequenceList[1].noteVolume[i - 16] = pnotes[i].volume;
					}

					if (pnotes[i].energy <= pnotes[i].minEnergy) {
						if (i < 16) {
							sequenceList[0].note[i] = false;
						}
						else {
							sequenceList[1].note[i - 16] = false;
						}
						//Hide the note sprite
						game.HideNoteSprite(i, ID);
					}
				}
			}

			//Update note volumes only
			if (MusicTimer.startOf16Note == true && Options.playMode == PlayMode.loopBuilder) {
				for (int i = 0; i < 32; i++) {
					if (i < 16) {
						sequenceList[0].noteVolume[i] = pnotes[i].volume;
					}
					else {
						sequenceList[1].noteVolume[i - 16] = pnotes[i].volume;
					}
				}
			}
		}

		//START NOTE SPRITE PULSES
		void CheckForPlayingNotesInAdvance() {
			if (MusicTimer.startOf16Note == false) {
				return;
			}

			int pos = MusicTimer.note16Counter;
			//If this is on the 2nd bar in the loop, numbers will range from 16-31
			if (MusicTimer.bar % 2 == 1) {
				pos+= 16;
			}

			// This looks one step ahead so the sprite pulse starts before the note sounds. Step 31
			// wraps to 0.
			int targetPos = pos + 1;
			if (targetPos == 32) {
				targetPos = 0;
			}
			
			if (pnotes[targetPos].energy > 0) {
				game.StartNoteSpritePulse(targetPos, ID);
			}
		}

		//FADE OUT NOTE SPRITE PULSES
		void CheckForPulseFadeOuts() {
			if (MusicTimer.startOf16Note == false) {
				return;
			}

			int pos = MusicTimer.note16Counter;
			//If this is on the 2nd bar in the loop, numbers will range from 16-31
			if (MusicTimer.bar % 2 == 1) {
				pos += 16;
			}

			if (pnotes[pos].energy > 0) {
				game.FadeOutSpritePulse(pos, ID);
			}
		}

		//Adds a note at bar (0-1), pos (0-15) in current note grid
		public void AddNote(int bar, int pos) {
			sequenceList[bar].note[pos] = true;

			if (bar == 0) {
				pnotes[pos].Initialize();
			}
			else {
				pnotes[pos+16].Initialize();
			}
		}

		public void ClearNote(int bar, int pos) {
			sequenceList[bar].note[pos] = false;

			if (bar == 0) {
				pnotes[pos].Clear();
			}
			else {
				pnotes[pos + 16].Clear();
			}
		}
	}
}
