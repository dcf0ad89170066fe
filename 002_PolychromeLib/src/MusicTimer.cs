/*
 * Tracks musical time from per-frame elapsed milliseconds. It raises static one-frame pulses for
 * bar, sixteenth and thirty-second boundaries and keeps counters for bar, beat, sixteenth and
 * groups of 2, 4 and 8 bars. Initialize derives the durations from bpm, Update is called once per
 * frame, and Reset restarts the count. Because the positions are static, all instances share them,
 * and other classes read them without holding a timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    public class MusicTimer
    {
        /// <summary>
        /// These flags are true only during the Update call that detects a boundary, so readers
        /// must check them every frame after Update.
        /// </summary>
        public static bool startOf16Note = false;
        public static bool startOfBar = false;
        public static bool startOf32Note = false;

        public static int bar = 0;
        public static int beat = 0;
        public static int note16Counter = 0;
        public static int barCounter_2 = 0;
        public static int barCounter_4 = 0;
        public static int barCounter_8 = 0;
        public static float barPosition;
        public static double barDuration;
        public static float bpm;
        double note16Duration, beatDuration, note32Duration;
        double musicTimeSpan;
        double beatTimeSpan, note16TimeSpan, note32TimeSpan;
        double elapsedTime;
        bool firstBar = true;

        public void Initialize(float thisBpm)
        {
            bpm = thisBpm;
            // Durations are in milliseconds with four beats per bar. At 180 bpm a bar is 240000 /
            // 180 - 10 = 1323.3, a beat 333.3, a sixteenth 83.3 and a thirty-second 41.7.
            barDuration = (240000f / (bpm)) - 10f;
            beatDuration = (60000f / (bpm));
            note16Duration = (60000f / bpm / 4f);
            note32Duration = (60000f / bpm / 8f);
            note16Counter = 0;
            barPosition = 0;
            barCounter_2 = 0;
            barCounter_4 = 0;
            barCounter_8 = 0;
            firstBar = true;
            bar = 0;
        }
        /// <summary>
        /// elapsedTimeThisBar comes from the caller and replaces the bar position each frame, while
        /// the beat and note spans accumulate elapsedTimeLastFrame.
        /// </summary>
        public void Update(double elapsedTimeLastFrame, float elapsedTimeThisBar)
        {
            startOf16Note = false;
            startOfBar = false;
            startOf32Note = false;
            musicTimeSpan = elapsedTimeThisBar;
            beatTimeSpan += elapsedTimeLastFrame;
            note16TimeSpan += elapsedTimeLastFrame;
            note32TimeSpan += elapsedTimeLastFrame;
            elapsedTime += elapsedTimeLastFrame;

            if (firstBar == true)
            {
                startOfBar = true;
                startOf16Note = true;
                startOf32Note = true;
                firstBar = false;
            }
            // A bar starts when less than three quarters of the last frame's time remains.
            // Example: with 16.7 ms frames the threshold is 12.5, so at 180 bpm it fires once
            // elapsedTimeThisBar reaches about 1310.8.
            if (barDuration - (musicTimeSpan) <= elapsedTimeLastFrame * 0.75)
            {
                startOfBar = true;
                bar += 1;

                // barCounter_2 alternates between 0 and 1, barCounter_4 runs 0 to 3 and
                // barCounter_8 runs 0 to 7, each resetting on bars divisible by its size.
                if (bar % 2 == 0)
                {
                    barCounter_2 = 0;
                }
                else { barCounter_2 = 1; }

                if (bar % 4 == 0)
                {
                    barCounter_4 = 0;
                }
                else { barCounter_4 += 1; }

                if (bar % 8 == 0)
                {
                    barCounter_8 = 0;
                }
                else { barCounter_8 += 1; }

                // Makes this frame's barPosition measure from the new bar's start.
                musicTimeSpan -= barDuration;
                note16Counter = 0;
                startOf16Note = true;
                note16TimeSpan = 0;
                beatTimeSpan = 0;
            }

            // The beat span resets to zero rather than keeping the overshoot, and beat wraps from
            // 3 back to 0.
            if (beatTimeSpan >= beatDuration)
            {
                beat += 1;
                beatTimeSpan = 0;
                if (beat == 4)
                {
                    beat = 0;
                }
            }

            // Subtracting the duration keeps the overshoot so sixteenths stay in step. A count
            // reaching 16 wraps to 0 without a pulse, leaving the downbeat to the bar branch.
            if (note16Duration - (note16TimeSpan) <= elapsedTimeLastFrame * 0.7f)
            {
                startOf16Note = true;
                note16TimeSpan -= note16Duration;
                note16Counter += 1;

                if (note16Counter == 16) { note16Counter = 0; startOf16Note = false; }
            }

            if (note32TimeSpan >= note32Duration)
            {
                startOf32Note = true;
                note32TimeSpan = 0;
            }

            barPosition = (float)(musicTimeSpan / barDuration);
        }
        /// <summary>
        /// Unlike Initialize, this also clears beat and the time spans. It keeps the durations, so
        /// counting restarts at the current tempo.
        /// </summary>
        public void Reset()
        {
            startOf16Note = true;
            startOfBar = true;
            startOf32Note = true;
            bar = 0;
            beat = 0;
            musicTimeSpan = 0;
            beatTimeSpan = 0;
            note16TimeSpan = 0;
            note16Counter = 0;
            elapsedTime = 0;
            note32TimeSpan = 0;
            barCounter_2 = 0;
            barCounter_4 = 0;
            barCounter_8 = 0;

            firstBar = true;
        }
    }
}
