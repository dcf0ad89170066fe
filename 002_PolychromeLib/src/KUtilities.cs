using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PolychromeLib
{
	// Token: 0x02000029 RID: 41
	public static class KUtilities
	{
		// Token: 0x06000112 RID: 274 RVA: 0x00007249 File Offset: 0x00005449
		public static void ShuffleList()
		{
		}

		// Token: 0x06000113 RID: 275 RVA: 0x0000724B File Offset: 0x0000544B
		public static void ShuffleArray()
		{
		}
	}
}
