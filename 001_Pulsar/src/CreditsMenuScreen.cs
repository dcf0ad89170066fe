/*
 * Builds a menu titled "Credits" that has two credit lines and a Back entry. The credit entries
 * have no Selected handler, so choosing them does nothing. Only Back closes the screen, through
 * the base OnCancel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Pulsar
{
    class CreditsMenuScreen : MenuScreen
    {

        public CreditsMenuScreen()
            : base("Credits")
        {

            MenuEntry designCredit = new MenuEntry("Design, Art, Audio,");
			MenuEntry programmingCredit = new MenuEntry("Programming by Jordan Vale");
            MenuEntry back = new MenuEntry("Back");


            // Only this entry is wired to a handler.
            back.Selected += OnCancel;

			
            MenuEntries.Add(designCredit);
            MenuEntries.Add(programmingCredit);



            
            MenuEntries.Add(back);

        }

        


    }
}
