/*
 * Holds an ensemble name and a fixed array of eight MPart slots.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
    public class MEnsemble
    {
        private string _name;
        MPart[] parts = new MPart[8]; 

        public MEnsemble(string thisName)
        {
            _name = thisName;
        }
    }
}
