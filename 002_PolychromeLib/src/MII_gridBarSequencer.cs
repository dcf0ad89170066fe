/*
 * Draws a grid of note cells, one column per bar and one row per note. A cursor toggles cells with
 * gamepad buttons, and each change is mirrored into the inherited ai note buffer. The active-note
 * sprites hold the grid's state: a visible sprite means a note is set, and its alpha shows that
 * note's volume. Update follows MusicTimer, advancing a wrapping bar counter, fading in pulse
 * sprites on the next column's notes when the sixteenth counter reaches 15, and fading them out
 * once that bar starts. LoadUI runs in the constructor, and every other method indexes the sprite
 * arrays it fills.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public class MII_gridBarSequencer : MIInterface
    {
        #region UI

        /// <summary>
        /// Pixel spacing between cells, 60 per bar across and 30 per note down. It is used both to
        /// place sprites and to map a cursor position back to a cell.
        /// </summary>
        private Vector2 gridSpacing = new Vector2(60, 30);
        /// <summary>
        /// Pulse sprites are placed this far left and up from their cell's note sprite.
        /// </summary>
        private Vector2 playingNotesOffset = new Vector2(-32, -30);
        /// <summary>
        /// Passed to Fade and FadeOut; the fade-out is twelve times longer than the fade-in.
        /// </summary>
        private float pulseFadeInDur = 200;
        private float pulseFadeOutDur = 2400;

        /// <summary>
        /// gridSizeX and lengthInBars both come from barsLength. X indexes the bar column and Y the
        /// note row.
        /// </summary>
        private int gridSizeX;
        private int gridSizeY;
        private int lengthInBars;

        private KSprite[,] activeNotes;
        private KSprite[,] playingNotes;
        private KSprite gridCursorSprite;
        private KSprite borderSprite;

        /// <summary>
        /// Holds whole-number cell coordinates in a Vector2, and is cast to int wherever it indexes
        /// the arrays.
        /// </summary>
        private Vector2 curCell;

        /// <summary>
        /// Current bar, kept in the range 0 to lengthInBars - 1 by Update.
        /// </summary>
        private int barCounter;
        private int noteCounter;

        public MII_gridBarSequencer(string thisName, int barsLength, int numNotes, Rectangle thisBounds, SceneGraph thisSceneGraph, Texture2D activeNoteTex, Texture2D playingNoteTex, Texture2D cursorTex, Texture2D borderTex) : base(thisName)
        {
            gridSizeX = barsLength;
            gridSizeY = numNotes;
            bounds = thisBounds;
            lengthInBars = barsLength;
            // LoadUI reads bounds, so bounds must be assigned before this call.
            LoadUI(thisSceneGraph, activeNoteTex, playingNoteTex, cursorTex, borderTex);
        }

        private void LoadUI(SceneGraph thisSceneGraph, Texture2D activeNoteTex, Texture2D playingNoteTex, Texture2D cursorTex, Texture2D borderTex)
        {
            // Every cell starts hidden, meaning an empty grid with no notes set.
            activeNotes = new KSprite[gridSizeX, gridSizeY];

            for(var i = 0; i < gridSizeX; i++)
            {
                for(var j = 0; j < gridSizeY; j++)
                {
                    activeNotes[i, j] = new KSprite(thisSceneGraph, 4);
                    activeNotes[i, j].textures.diffuse = activeNoteTex;
                    activeNotes[i, j].visible = false;
                    // With bounds at (100, 200), cell (2, 1) is placed at (220, 230).
                    activeNotes[i, j].pos = new Vector2(bounds.X + (gridSpacing.X*i), bounds.Y + (gridSpacing.Y*j));
                }
            }

            playingNotes = new KSprite[gridSizeX, gridSizeY];

            for (var i = 0; i < gridSizeX; i++)
            {
                for (var j = 0; j < gridSizeY; j++)
                {
                    playingNotes[i, j] = new KSprite(thisSceneGraph, 5);
                    playingNotes[i, j].textures.diffuse = playingNoteTex;
                    playingNotes[i, j].visible = false;
                    playingNotes[i, j].pos = new Vector2(bounds.X + playingNotesOffset.X + (gridSpacing.X*i), bounds.Y + playingNotesOffset.Y + (gridSpacing.Y*j));
                }
            }

            gridCursorSprite = new KSprite(thisSceneGraph, 5);
            gridCursorSprite.origin = new Vector2(5, 4); // center defined on center of note
            gridCursorSprite.textures.diffuse = cursorTex;
            // The cursor and the border start on cell (0, 0) and stay hidden until the player uses
            // the grid or it is locked on.
            gridCursorSprite.pos = activeNotes[0, 0].pos;
            gridCursorSprite.visible = false;

            borderSprite = new KSprite(thisSceneGraph, 4);
            borderSprite.origin = new Vector2(20, 10);
            borderSprite.textures.diffuse = borderTex;
            borderSprite.pos = activeNotes[0, 0].pos;
            borderSprite.visible = false;
        }

        #endregion

        #region Update

        public override void Update()
        {
            base.Update();

            // With lengthInBars 4, the counter runs 0, 1, 2, 3, 0. The fade-out check runs after
            // the increment, so it acts on the column of the bar now beginning.
            if(MusicTimer.startOfBar)
            {
                barCounter++;

                if(barCounter == lengthInBars)
                {
                    barCounter = 0;
                }

                CheckForPulseFadeouts();
            }

            // Starts the next column's pulses ahead of its bar. The bar-start step above then
            // begins fading those same pulses out.
            if (MusicTimer.startOf16Note && MusicTimer.note16Counter == 15)
            {
                CheckForPlayingNotesInAdvance();
            }
        }

        private void CheckForPlayingNotesInAdvance()
        {
            // Wraps like the bar counter, so during the last bar it looks ahead to column 0.
            var nextBar = barCounter + 1;
            if (nextBar == lengthInBars)
            {
                nextBar = 0;
            }

            for(var i = 0; i < gridSizeY; i++)
            {
                if(activeNotes[nextBar, i].visible)
                {
                    StartNoteSpritePulse(nextBar, i);
                }
            }
        }

        public void StartNoteSpritePulse(int x, int y)
        {
            playingNotes[x, y].visible = true;
            // Each pulse restarts its fade from 0 to 1, even if a previous fade-out is still
            // running.
            playingNotes[x, y].Fade(0, 1, pulseFadeInDur);
        }

        public void FadeOutSpritePulse(int x, int y)
        {
            playingNotes[x, y].FadeOut(pulseFadeOutDur);
        }

        public void CheckForPulseFadeouts()
        {
            for(var i = 0; i < gridSizeY; i++)
            {
                if(playingNotes[barCounter, i].visible)
                {
                    FadeOutSpritePulse(barCounter, i);
                }
            }
        }

        #endregion

        #region Input

        public override void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
        {
            // curCell is updated before the bounds test, but the grid cursor sprite only moves
            // while the position is inside the bounds.
            curCell = GridCellNearPos(thisPos);

            // if not inside of bounds don't handle input
            if (!PosInBounds(thisPos)) { return; }

            // Handlers run in the order A, B, stick, then shoulder. If A and B fire on the same
            // frame, the note is added and then removed.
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
                // Runs on every frame the right stick is off centre, so the volume keeps changing
                // while it is held. Only half of the Y value is passed.
                ModulateNoteVolume(curState.ThumbSticks.Right.Y / 2);
            }

            if (GPad.ShoulderLPressed(curState, preState))
            {
                ClearAllNotes();
            }

            // Snaps the grid cursor onto the note sprite of the cell under the cursor.
            gridCursorSprite.pos = activeNotes[(int)curCell.X, (int)curCell.Y].pos;
        }

        #endregion

        #region UI Control

        public override void AssignBkSprite(KSprite thisSprite, Vector2 offSet)
        {
            // The offset is measured from the top-left of the grid's bounds.
            thisSprite.pos.X = bounds.X + offSet.X;
            thisSprite.pos.Y = bounds.Y + offSet.Y;
            base.AssignBkSprite(thisSprite);
        }

        private void AddNoteAtPos(Vector2 thisPos)
        {
            // get the current cell
            curCell = GridCellNearPos(thisPos);

            // do nothing if cell already visible
            if (activeNotes[(int)curCell.X, (int)curCell.Y].visible)
            {
                // Prevents the same cell from being added to the ai buffer twice.
                return;
            }

            // if mono remove other note from the queue
            if (Mono) { RemoveNotesFromColumn((int)curCell.X); }

            // add note to the ai
            ai.AddNoteToBuffer(curCell);

            // make note visible
            activeNotes[(int)curCell.X, (int)curCell.Y].visible = true;
            // Resets the alpha to full, replacing any lower value left by earlier volume changes
            // on this cell.
            activeNotes[(int)curCell.X, (int)curCell.Y].tint.A = 255;
        }

        private void RemoveNoteAtPos(Vector2 thisPos)
        {
            // get the current cell
            curCell = GridCellNearPos(thisPos);

            // remove note
            ai.RemoveNoteFromBuffer(curCell);

            // make invisible
            activeNotes[(int)curCell.X, (int)curCell.Y].visible = false;
        }

        /// <summary>
        /// In mono mode a column can hold at most one note. Every set cell in the column is removed
        /// from the buffer and hidden before the new note is added.
        /// </summary>
        private void RemoveNotesFromColumn(int x)
        {
            for (var i = 0; i < gridSizeY; i++)
            {
                if (activeNotes[x, i].visible)
                {
                    ai.RemoveNoteFromBuffer(x, i);
                    activeNotes[x, i].visible = false;
                }
            }
        }

        private void ClearAllNotes()
        {
            // Empties the buffer with a single call, then hides every cell.
            ai.ClearNoteBuffer();
            for (var i = 0; i < gridSizeX; i++)
            {
                for (var j = 0; j < gridSizeY; j++)
                {
                    activeNotes[i, j].visible = false;
                }
            }
        }

        private void ModulateNoteVolume(float x)
        {
            float newVol = ai.ModulateNoteVolume(curCell, x);
            // For example, newVol 0 gives alphaVol 1, and (1 * 2.05 + 0.5) * 100 = 255 for full
            // alpha. newVol -16 gives alphaVol 0, which gives 50.
            var alphaVol = (newVol + 16) / 16;
            activeNotes[(int)curCell.X, (int)curCell.Y].tint.A = (byte)((alphaVol * 2.05 + 0.5) * 100);
        }

        // get the current grid position by the position of the cursor
        private Vector2 GridCellNearPos(Vector2 pos)
        {
            var cell = new Vector2();
            // Adds 10 pixels to X before dividing. With bounds.X 100, pos.X 165 gives (165 + 10 -
            // 100) / 60 = 1.25, which truncates to column 1.
            cell.X = (int)((pos.X + 10 - bounds.X) / gridSpacing.X);
            cell.Y = (int)((pos.Y + 0 - bounds.Y) / gridSpacing.Y);

            // Positions past the right or bottom edge are clamped to the last column or row.
            if (cell.Y >= gridSizeY) { cell.Y = gridSizeY - 1; }
            if (cell.X >= gridSizeX) { cell.X = gridSizeX - 1; }

            return cell;
        }

        #endregion

        #region Accessors

        public override void LockOn()
        {
            // The border is shown only while the grid is locked on.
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
            // The cursor takes the interface tint passed through ColorMultiply with 1.8, so it
            // differs from the grid's own tint.
            gridCursorSprite.tint = KColorMath.ColorMultiply(c, 1.8f);
        }

        #endregion

        #region Helpers

        public void HideGridCursor()
        {
            gridCursorSprite.visible = false;
        }

        public void ShowGridCursor()
        {
            gridCursorSprite.visible = true;
        }

        #endregion

        #region Respond to Player Access

        public override void PlayerStartedUsing()
        {
            base.PlayerStartedUsing();
            // The grid cursor is visible only between PlayerStartedUsing and PlayerStoppedUsing.
            gridCursorSprite.visible = true;
        }

        public override void PlayerStoppedUsing()
        {
            base.PlayerStoppedUsing();
            gridCursorSprite.visible = false;
        }

        #endregion

    }
}
