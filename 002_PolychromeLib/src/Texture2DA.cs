/*
 * A sprite-sheet animation over a grid of equal frames. Frames are numbered from 1 in row-major
 * order, and _cx and _cy are 1-based column and row. Load sets the sheet and plays every frame,
 * SetPlayLimit narrows play to a start and end frame, Play advances one frame and loops, and Draw
 * blits the current frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PolychromeLib
{
    //This is animation class a lot like 2D animation with DirectX.
    class Texture2DA
    {
        Texture2D _source = null;
        int _width; //No. of frames X
        int _height; //No. of frames Y
        int _fw, _fh; //Frame width, Frame Height
        int _cx, _cy; //current x, current y
        int _start, _end;

        public Texture2DA()
        { }

        public Texture2DA(Texture2D source, int width, int height)
        {
            // Call the load function
            Load(source, width, height);
        }

        public void Load(Texture2D source, int width, int height)
        {
            _source = source;
            _width = width;
            _height = height;
            // Play starts at frame 1, the top-left cell.
            _cx = 1; _cy = 1;

            _start = 1;
            // By default the range is frames 1 to width * height, the whole sheet.
            _end = width * height;

            // Calculate frame width and height
            _fw = source.Width / width;
            // Frame size uses integer division, so any leftover pixels at the right or bottom of
            // the sheet are never drawn.
            _fh = source.Height / height;
        }

        public void SetPlayLimit(int start, int end)
        {
            _start = start;
            _end = end;
            // This converts the frame number to a column and row: with 4 columns, start 6 gives
            // _cx 2 and _cy 2.
            _cx = (start - 1) % _width + 1;
            _cy = (start - 1) / _width + 1;

        }

        public void Play()
        {
            // Play moves right along the row and then down to the next row. Past the last cell it
            // returns to the start frame.
            if (_cx < _width)
                _cx += 1;
            else if (_cy < _height)
            {
                _cy = _cy + 1; _cx = 1;
            }
            else
            {
                // This is the same start-frame conversion by another route: start 8 with 4 columns
                // gives 0, which becomes column 4, row 2.
                _cx = _start % _width;
                if (_cx == 0) _cx = _width;
                _cy = (_start - 1) / _width + 1;
                if (_cy == 0) _cy = 1;
            }


            // Once the frame number passes _end, play loops back to the start frame.
            if (((_cx + (_cy - 1) * _width)) > _end) // ending point
            {
                _cx = _start % _width;
                if (_cx == 0) _cx = _width;
                _cy = (_start - 1) / _width + 1;
                if (_cy == 0) _cy = 1;

            }
        }

        public void Draw(int X, int Y, SpriteBatch spriteBatch)
        {
            // The source rectangle picks the current cell. The frame is drawn at (X, Y) at its own
            // size and with no tint.
            spriteBatch.Draw(_source, new Rectangle(X, Y, _fw, _fh), new Rectangle((_cx - 1) * _fw, (_cy - 1) * _fh, _fw, _fh), Color.White);
        }
    }
}
