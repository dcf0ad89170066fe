using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
	// Token: 0x020000A9 RID: 169
	public class MPart
	{
		// Token: 0x040007C0 RID: 1984
		private string _name;

		// Token: 0x040007C1 RID: 1985
		public MIInterface ui;

		// Token: 0x040007C2 RID: 1986
		private MIAI ai;

		// Token: 0x040007C3 RID: 1987
		public MInstrument[] instruments = new MInstrument[1];

		// Token: 0x060006C0 RID: 1728 RVA: 0x00029A70 File Offset: 0x00027C70
		public MPart(string thisName)
		{
			this._name = thisName;
		}

		// Token: 0x060006C1 RID: 1729 RVA: 0x00029A7F File Offset: 0x00027C7F
		public MPart(string thisName, MInstrument thisInstrument, MIInterface thisInterface, MIAI thisAi)
		{
			// The interface must be non-null here, because its AI is assigned right away; the
			// single-argument constructor leaves ui and ai null, so Update would throw.
			this._name = thisName;
			this.instruments[0] = thisInstrument;
			this.ui = thisInterface;
			this.ai = thisAi;
			this.ui.AssignAi(this.ai);
			this.ai.AssignInstrument(thisInstrument);
		}

		// Token: 0x060006C2 RID: 1730 RVA: 0x00029AB9 File Offset: 0x00027CB9
		public void Update()
		{
			// The AI updates before the interface so the interface sees this frame's buffer state.
			this.ai.Update();
			this.ui.Update();
		}

		// Token: 0x060006C3 RID: 1731 RVA: 0x00029AD1 File Offset: 0x00027CD1
		public void ProcessInput(int playerID, GamePadState curState, GamePadState preState, Vector2 thisPos)
		{
			this.ui.UpdateInput(curState, preState, thisPos);
		}

		// Token: 0x060006C4 RID: 1732 RVA: 0x00029AE2 File Offset: 0x00027CE2
		public void StartFadeOut()
		{
			this.ui.StartFadeOut();
		}
	}
}
