/*
 * Groups a named part's instrument, interface and AI; the four-argument constructor links
 * interface to AI and AI to instrument, which Update and ProcessInput rely on, and Update ticks
 * the AI before the interface.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
	public class MPart
	{
		private string _name;

		public MIInterface ui;

		private MIAI ai;

		public MInstrument[] instruments = new MInstrument[1];

		public MPart(string thisName)
		{
			this._name = thisName;
		}

		public MPart(string thisName, MInstrument thisInstrument, MIInterface thisInterface, MIAI thisAi)
		{
			this._name = thisName;
			this.instruments[0] = thisInstrument;
			this.ui = thisInterface;
			this.ai = thisAi;
			this.ui.AssignAi(this.ai);
			this.ai.AssignInstrument(thisInstrument);
		}

		public void Update()
		{
			this.ai.Update();
			this.ui.Update();
		}

		public void ProcessInput(int playerID, GamePadState curState, GamePadState preState, Vector2 thisPos)
		{
			// playerID is not passed on; only the pad states and position reach the interface.
			this.ui.UpdateInput(curState, preState, thisPos);
		}

		public void StartFadeOut()
		{
			this.ui.StartFadeOut();
		}
	}
}
