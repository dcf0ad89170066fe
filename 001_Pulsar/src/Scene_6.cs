using PolychromeLib;

namespace Pulsar
{
    /// <summary>
    /// Sound set 6: one looping section, sixteen cues, three backing loops.
    /// </summary>
    class Scene_6 : AmbScene
    {
        public Scene_6()
        {
            _name = "scene 6";
            sections.Add(Sec0());
            looping = true;
        }

        /// <summary>
        /// Sixteen cue names; position in the array is the grid row.
        /// </summary>
        public string[] GetCueNames()
        {
            return new string[]
            {
                "keys_4","keys_3","keys_2","keys_1","pluck_4","pluck_3","pluck_2","pluck_1","shaker","rim","snare","kick_1","bass_4","bass_3","bass_2","bass_1"
            };
        }

        public Sequence[] GetLoops()
        {
            return new Sequence[]
            {
                new Sequence("1", "pad_1", SoundCategory.Music),
                new Sequence("2", "arp_1", SoundCategory.Music),
                new Sequence("3", "drone", SoundCategory.Music)
            };
        }

        /// <summary>
        /// Twenty durations of 16 ticks each.
        /// </summary>
        public int[] GetNoteDurations()
        {
            int[] durations = new int[20];
            for (int i = 0; i < 20; i++)
            {
                durations[i] = 16;
            }

            return durations;
        }

        private AmbSection Sec0()
        {
            AmbSection ambSection = new AmbSection();
            ambSection.Initialize();
            return ambSection;
        }
    }
}
