/*
 * An empty class whose only member is a parameterless constructor. It holds no state.
 */
using System.IO;

namespace PolychromeLib
{
    public class Path
    {
        public Path()
        {

        }
    }
}
