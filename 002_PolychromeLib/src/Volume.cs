/*
 * Empty class in the library namespace with only a no-argument constructor.
 */
namespace PolychromeLib
{
	public class Volume
	{
		public Volume ()
		{
		}
	}
}
