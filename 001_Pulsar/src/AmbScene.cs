using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Pulsar
{
    /// <summary>
    /// Base of the sound set scenes: named sections, of which curSecID is the one playing.
    /// </summary>
    class AmbScene
    {
        public string _name;
        public List<AmbSection> sections = new List<AmbSection>();
        public bool looping;
        public int curSecID;

        public virtual void Update(GameTime gameTime)
        {
        }
    }
}
