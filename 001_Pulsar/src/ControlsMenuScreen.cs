/*
 * Builds a menu screen titled Controls with a single Back entry, which runs the base class cancel
 * handler when selected. SetMenuEntryText runs first and has an empty body.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Pulsar
{
    class ControlsMenuScreen : MenuScreen
    {
        public ControlsMenuScreen()
            : base("Controls")
        {
            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(backMenuEntry);

        }


        void SetMenuEntryText()
        {

        }



    }

}
