/*
 * Defines a looping ambient scene with one section. It also exposes lists of sound cue names,
 * three looped sequences and note durations for callers to read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using PolychromeLib;


namespace Pulsar
{
    class Scene_1 : AmbScene
    {
        public Scene_1()
        {
            _name = "scene 1";
            sections.Add(Sec0());
            looping = true;
        }

        public string[] GetCueNames()
        {
            // Builds a new array on each call, holding sixteen cue names.
            return new string[]
            {
                "organ_4","organ_3","organ_2","organ_1","kantele","synth_1","perc_2","arp_2","perc_4","perc_1","snare","kick","bass_4","bass_3","bass_2","bass_1"
            };
        }

        public Sequence[] GetLoops()
        {
            return new Sequence[]
            {
                new Sequence("1", "arp_1", SoundCategory.sequence),
                new Sequence("2", "pad_1", SoundCategory.sequence),
                new Sequence("3", "sweeper", SoundCategory.sequence, 2)
            };
        }

        public int[] GetNoteDurations()
        {
            // Twenty entries, each set to 16, rebuilt on every call.
            int[] durations = new int[20];
            for (int i = 0; i < 20; i++)
            {
                durations[i] = 16;              
            }

            return durations;
        }

        private AmbSection Sec0()
        {
            // Initialize runs here, so the section is ready before the constructor adds it to
            // sections.
            AmbSection ambSection = new AmbSection();
            ambSection.Initialize();
            return ambSection;
        }

    }
}
