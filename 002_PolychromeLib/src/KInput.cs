/*
 * An empty class with only a parameterless constructor.
 */
using Microsoft.Xna.Framework.Input;
namespace PolychromeLib
{
	public class KInput
	{
		public KInput()
		{
		}
	}
}
