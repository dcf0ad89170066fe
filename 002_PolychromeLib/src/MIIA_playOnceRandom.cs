/*
 * Instrument AI whose AddNote plays one random note on its instrument. It passes 0 as the volume
 * argument, or, when useRandomVolume is set, a random value between volumeVariationMin and
 * volumeVariationMax.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	public class MIIA_playOnceRandom : MIAI  //MidiInstrumentAI homogenizes Midi Instruments a bit to allow dynamic switching 
	{
		public bool useRandomVolume;
		public float volumeVariationMax;
		public float volumeVariationMin = -15;
		
		public MIIA_playOnceRandom(string thisName) : base(thisName)
		{
			
		}
		
		public override void AddNote()
		{
            if (!useRandomVolume)
            {
                instrument.PlayRandomNote(0);
            }
            else
            {
                instrument.PlayRandomNote(RandomNumber.RandomBetween(volumeVariationMin, volumeVariationMax));
            }
		}
	}
}
