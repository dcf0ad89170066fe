/*
 * A step-sequencer grid on screen. It has one column per sixteenth note across lengthInBars bars
 * and one row per note, and the visibility of each activeNotes sprite is the record of whether
 * that cell holds a note. Gamepad input maps a screen position to a cell and adds or removes
 * notes. Each change goes to the ai note buffer and to the sprites together, so the two stay in
 * step. On every sixteenth note, Update works out the current column, starts pulse sprites one
 * column ahead and fades out those in the current column. Both constructors set the grid size,
 * spacing and bounds before LoadUI, because LoadUI places every sprite from those values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
	public class MII_gridSequencer : MIInterface
	{
		#region member fields	
		int gridSizeX, gridSizeY;
		
		public Vector2 gridSpacing = new Vector2(24, 24);
		Vector2 playingNotesOffset = new Vector2(-28, -26);
		Vector2 curCell;

		float pulseFadeInDur = 80;
		float pulseFadeOutDur = 350;

		int lengthInBars;
		int barCounter;
		int noteCounter;

		KSprite[,] activeNotes;
		KSprite[,] playingNotes;
		
		KSprite gridCursorSprite;
		KSprite borderSprite;
		#endregion
		
		public MII_gridSequencer(string thisName, int barsLength, int numNotes, Rectangle thisBounds, SceneGraph thisSceneGraph, 
		                         Texture2D activeNoteTex, Texture2D playingNoteTex, Texture2D cursorTex, Texture2D borderTex) : base(thisName)
		{
			// For example, 2 bars gives 32 columns.
			gridSizeX = barsLength * 16; // one cell per 16th note
			gridSizeY = numNotes;
			
			bounds = thisBounds;
			
			lengthInBars = barsLength;

			LoadUI(thisSceneGraph, activeNoteTex, playingNoteTex, cursorTex, borderTex);
		}

        public MII_gridSequencer(string thisName, int barsLength, int numNotes, Rectangle thisBounds, SceneGraph thisSceneGraph,
                                 Texture2D activeNoteTex, Texture2D playingNoteTex, Texture2D cursorTex, Texture2D borderTex, 
                                 int spacing)
            : base(thisName)
        {
            // This has to be set before LoadUI runs, because every sprite position is worked out
            // from the spacing.
            gridSpacing = new Vector2(spacing, spacing);
            gridSizeX = barsLength * 16; // one cell per 16th note
            gridSizeY = numNotes;

            bounds = thisBounds;

            lengthInBars = barsLength;

            LoadUI(thisSceneGraph, activeNoteTex, playingNoteTex, cursorTex, borderTex);
        }

		#region UI
		void LoadUI(SceneGraph thisSceneGraph,
		              Texture2D activeNoteTex, Texture2D playingNoteTex, Texture2D cursorTex, Texture2D borderTex)
		{
			activeNotes = new KSprite[gridSizeX, gridSizeY];
			for (int x = 0; x < gridSizeX; ++x)
			{
				for (int y = 0; y < gridSizeY; ++y)
				{
					activeNotes[x, y] = new KSprite(thisSceneGraph, 4);
					activeNotes[x, y].textures.diffuse = activeNoteTex;
					activeNotes[x, y].visible = false;
					// Cell (x, y) sits at bounds corner plus spacing times index; with spacing 24,
					// cell (2, 1) is at bounds + (48, 24).
					activeNotes[x, y].pos = new Vector2(bounds.X + (gridSpacing.X * x), (bounds.Y + (gridSpacing.Y * y)));
				}
			}
			
			playingNotes = new KSprite[gridSizeX, gridSizeY];
			for (int x = 0; x < gridSizeX; ++x)
			{
				for (int y = 0; y < gridSizeY; ++y)
				{
					playingNotes[x, y] = new KSprite(thisSceneGraph, 5);
					playingNotes[x, y].textures.diffuse = playingNoteTex;
					playingNotes[x, y].visible = false;
					// Each pulse sprite is shifted by playingNotesOffset from its note cell so the
					// two overlap as drawn.
					playingNotes[x, y].pos = new Vector2(bounds.X + playingNotesOffset.X + (gridSpacing.X * x),
					                                     (bounds.Y + playingNotesOffset.Y + (gridSpacing.Y * y)));
				}
			}
			
			gridCursorSprite = new KSprite(thisSceneGraph, 5);
			gridCursorSprite.textures.diffuse = cursorTex;
			// The cursor and border both start on cell (0, 0), so the grid must have at least one
			// row and column.
			gridCursorSprite.pos = activeNotes[0, 0].pos;
			gridCursorSprite.visible = false;
			
			borderSprite = new KSprite(thisSceneGraph, 4);
			borderSprite.origin = new Vector2(6, 6);
			borderSprite.textures.diffuse = borderTex;
			borderSprite.pos = activeNotes[0, 0].pos;
			borderSprite.visible = false;
		}
		#endregion
		
		#region request updates
		public override void Update()
		{
			base.Update();
			
			// Nothing happens between sixteenth-note boundaries.
			if (MusicTimer.startOf16Note)
			{
				if (MusicTimer.startOfBar)
				{
					// barCounter cycles from 0 to lengthInBars - 1. It is incremented before
					// noteCounter is computed, so the first bar start seen moves it from 0 to 1.
					barCounter++;
					if (barCounter == lengthInBars)
					{
						barCounter = 0;
					}
				}
				
				// For example, barCounter 1 and note16Counter 3 give column 1 * 16 + 3 = 19.
				noteCounter = MusicTimer.note16Counter + (barCounter * 16);
				
				CheckForPlayingNotesInAdvance();
				CheckForPulseFadeouts();
			}
		}
		#endregion
		
		#region pulses
		void CheckForPlayingNotesInAdvance()
		{
			// With 32 columns and noteCounter 31, the look-ahead column wraps to 0, so the first
			// column pulses before the loop restarts.
			int tempNoteCounter = noteCounter + 1;  // start pulsing one note ahead
			if (tempNoteCounter == gridSizeX)
			{
				tempNoteCounter = 0;
			}
			
			for (int y = 0; y < gridSizeY; ++y)
			{
				if (activeNotes[tempNoteCounter, y].visible)
				{
					StartNoteSpritePulse(tempNoteCounter, y);
				}
			}
		}
		
		public void StartNoteSpritePulse(int x, int y)
		{
			playingNotes[x, y].visible = true;
			// The pulse fades in from 0 to 1 over pulseFadeInDur, one sixteenth before its note,
			// and fades out when its own column is reached.
			playingNotes[x, y].Fade(0, 1, pulseFadeInDur);
		}
		
		public void FadeOutSpritePulse(int x, int y)
		{
			playingNotes[x, y].FadeOut(pulseFadeOutDur);
		}
		
		public void CheckForPulseFadeouts()
		{
			for (int y = 0; y < gridSizeY; ++y)
			{
				// Only pulses still visible in the current column are faded out.
				if (playingNotes[noteCounter, y].visible)
				{
					FadeOutSpritePulse(noteCounter, y);
				}
			}
		}
		#endregion
		
		public override void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
		{
			// curCell is updated even when the position is outside the bounds, but in that case
			// the cursor sprite is left where it was.
			curCell = GridCellNearPos(thisPos);
			
			// generic positional input for interfaces to be called whether we ended up here from a player slot or agent slot
			if (!PosInBounds(thisPos)) 
			{
				return;
			}
			
			if (GPad.APressed(curState, preState))
			{
				AddNoteAtPos(thisPos);
			}
			if (GPad.BPressed(curState, preState))
			{
				RemoveNoteAtPos(thisPos);
			}
			if (curState.ThumbSticks.Right != Vector2.Zero)
			{
				// Any stick deflection triggers this call, but only half the vertical axis is
				// passed on. A purely sideways push sends 0.
				ModulateNoteVolume(curState.ThumbSticks.Right.Y /2);
			}
			if (GPad.ShoulderLPressed(curState, preState))
			{
				ClearAllNotes();
			}

            // The cursor snaps to the note sprite position of the cell under the input position.
            gridCursorSprite.pos = activeNotes[(int)curCell.X, (int)curCell.Y].pos;

			
		}

        public override void AssignBkSprite(KSprite thisSprite, Vector2 offSet)
        {
            // The background sprite is placed relative to the grid's top-left corner before being
            // handed to the base class.
            thisSprite.pos.X = bounds.X + offSet.X;
            thisSprite.pos.Y = bounds.Y + offSet.Y;
            base.AssignBkSprite(thisSprite);
        }
		
		#region grid
		void AddNoteAtPos(Vector2 thisPos)
		{
			curCell = GridCellNearPos(thisPos);
			
            // An occupied cell is left alone, so the buffer never gets the same cell twice through
            // this path.
            if (activeNotes[(int)curCell.X, (int)curCell.Y].visible)
			{
				return;
			}
			// In Mono mode the rest of the column is cleared first, which keeps at most one note
			// per column.
			if (Mono)
			{
                RemoveNotesFromColumn((int)curCell.X);
			}
			
                ai.AddNoteToBuffer(curCell);
            
            activeNotes[(int)curCell.X, (int)curCell.Y].visible = true;
            // A new note gets full alpha 255; later volume changes lower the alpha through
            // ModulateNoteVolume.
            activeNotes[(int)curCell.X, (int)curCell.Y].tint.A = 255;
		}
		
		void RemoveNoteAtPos(Vector2 thisPos)
		{
			curCell = GridCellNearPos(thisPos);

			
            // The removal is sent to the buffer whether or not the cell currently shows a note.
            ai.RemoveNoteFromBuffer(curCell);

			activeNotes[(int)curCell.X, (int)curCell.Y].visible = false;
		}
		
		void RemoveNotesFromColumn(int x)
		{
			for (int y = 0; y < gridSizeY; ++y)
			{
				if (activeNotes[x, y].visible)
				{
					ai.RemoveNoteFromBuffer(x, y);
					activeNotes[x, y].visible = false;
				}
			}
		}
		
		void ClearAllNotes()
		{
			// The buffer is emptied in one call, and then every note sprite is hidden to match.
			ai.ClearNoteBuffer();
			
			for (int x = 0; x < gridSizeX; ++x)
			{
				for (int y = 0; y < gridSizeY; ++y)
				{
					activeNotes[x, y].visible = false;
				}
			}
		}
		
		void ModulateNoteVolume(float x)
		{
			float newVol = ai.ModulateNoteVolume(curCell, x);
			// For example, newVol 0 gives alphaVol 1 and alpha (2.05 + 0.5) * 100 = 255, while newVol -16
			// gives 50. Only newVol from -16 to 0 keeps the result within 50 to 255.
			float alphaVol = (newVol + 16)/16;
			activeNotes[(int)curCell.X, (int)curCell.Y].tint.A = (byte)((alphaVol * 2.05 + .5) * 100);
		}
		#endregion
		
		Vector2 GridCellNearPos(Vector2 pos)
		{
			// The +10 shifts where cells begin. With bounds.X 100 and spacing 24, pos.X 130 gives
			// (130 + 10 - 100) / 24 = 1.67, which becomes column 1. Results past the grid are
			// clamped to the last row or column.
			int x = (int)((pos.X + 10 - bounds.X) / gridSpacing.X);
			int y = (int)((pos.Y + 10 - bounds.Y) / gridSpacing.Y);
			if (y >= gridSizeY)
			{
				y = gridSizeY - 1;
			}
			if (x >= gridSizeX)
			{
				x = gridSizeX - 1;
			}

			return new Vector2(x, y);
		}
		
		public override void LockOn()
		{
			// The border sprite marks the grid while it is locked on.
			borderSprite.visible = true;
		}
		
		public override void LockOnOff()
		{
			borderSprite.visible = false;
		}
		
		public override void AssignTint(Color c)
		{
			base.AssignTint(c);
			ChangeCursorTint(c);
		}
		
		public void ChangeCursorTint(Color c)
		{
			// The cursor uses the assigned colour brightened by a factor of 1.8, so it stands out
			// from the tinted grid.
			gridCursorSprite.tint =KColorMath.ColorMultiply(c, 1.8f);
		}
		
		public void HideGridCursor()
		{
			gridCursorSprite.visible = false;
		}
		
		public void ShowGridCursor()
		{
			gridCursorSprite.visible = true;
		}
		
		public override void PlayerStartedUsing()
		{
			base.PlayerStartedUsing();
			// The cursor is visible only while a player is using the grid.
			gridCursorSprite.visible = true;
		}
		
		public override void PlayerStoppedUsing()
		{
			base.PlayerStoppedUsing();
			gridCursorSprite.visible = false;
		}
    }
}
