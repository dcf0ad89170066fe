/*
 * Collects Sound objects created by name through Game.audioManager, and PlayRandom stores a random
 * index among them.
 */
using System.Collections.Generic;
using PolychromeLib;

namespace Pulsar
{
    public class SoundGroup
    {
        public string _name;
        public List<Sound> sounds = new List<Sound>();
        int sBankID = 3;

        int random;

        public SoundGroup()
        {
            
        }
        
        //can load a sound without playing
        public void AddSound(string name)
        {
            Sound sound = new Sound(Game.audioManager, name);
            sounds.Add(sound);
        }

        public void PlayRandom()
        {
            // Skipped when the list is empty, where Count - 1 would be -1.
            if (sounds.Count > 0)
                random = RandomNumber.RandomInt(0, sounds.Count - 1);
            
        }

    }
}
