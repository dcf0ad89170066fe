using Microsoft.Xna.Framework.Input;
namespace PolychromeLib
{
	// Token: 0x0200001B RID: 27
	public class KInput
	{
		// Token: 0x06000114 RID: 276 RVA: 0x00007255 File Offset: 0x00005455
		public KInput()
		{
		}
	}
}
