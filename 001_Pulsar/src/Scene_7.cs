using PolychromeLib;

namespace Pulsar
{
    /// <summary>
    /// Sound set 7: one looping section, sixteen cues, three backing loops.
    /// </summary>
    class Scene_7 : AmbScene
    {
        public Scene_7()
        {
            _name = "scene 7";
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
                "bell_4","bell_3","bell_2","bell_1","stab_4","stab_3","stab_2","stab_1","tom_2","tom_1","clap","kick_1","subBass_4","subBass_3","subBass_2","subBass_1"
            };
        }

        public Sequence[] GetLoops()
        {
            return new Sequence[]
            {
                new Sequence("1", "pad_1", SoundCategory.Music),
                new Sequence("2", "arp_1", SoundCategory.Music),
                new Sequence("3", "pulse", SoundCategory.Music)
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
