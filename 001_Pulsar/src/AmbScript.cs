/*
 * Declares an empty class whose parameterless constructor does nothing, so an instance carries no
 * state or behaviour.
 */
namespace Pulsar
{
   using Microsoft.Xna.Framework;
   using Microsoft.Xna.Framework.Content;
   using Microsoft.Xna.Framework.Graphics;
   using Microsoft.Xna.Framework.Input;
   using Microsoft.Xna.Framework.Media;
   using PolychromeLib;

    class AmbScript
    {
        public AmbScript()
        { 
        }
    }
}
