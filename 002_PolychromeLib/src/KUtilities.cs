/*
 * A static class whose two parameterless shuffle methods have empty bodies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
	public static class KUtilities
	{
		public static void ShuffleList()
		{
		}

		public static void ShuffleArray()
		{
		}
	}
}
