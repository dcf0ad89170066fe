/*
 * A menu for picking the sound set before play, driven by the shared Options state. The
 * constructor runs Options.AssignLevelBasedOnSelectedTrack for the current track, labels the
 * sound-set entry and wires Play, cycling, purchase and Back. Update steps the track with the
 * D-pad while the sound-set entry is highlighted. Each track change reruns
 * AssignLevelBasedOnSelectedTrack and relabels the entry. Draw adds a trial-mode message beneath
 * the menu.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using PolychromeLib;


namespace Pulsar
{
    class TrackSelectScreen : MenuScreen
    {

        /// <summary>
        /// curState and preState are compared for D-pad edges. They refresh only while entry 1 is
        /// selected, so the first comparison after returning to it uses the reading from the last
        /// time it was highlighted.
        /// </summary>
        GamePadState curState;
        GamePadState preState;

        /// <summary>
        /// Kept as a field so the increment and decrement methods can relabel it. This text remains
        /// whenever selectedTrack is outside 1 to 7.
        /// </summary>
        MenuEntry trackSelectMenuEntry = new MenuEntry("Sound Set: Tutorial");

        MenuEntry buyGameMenuEntry = new MenuEntry("Purchase Full Version");

        /// <summary>
        /// Drawn only in trial mode, by Draw.
        /// </summary>
        string message = "In trial mode Audio in Sound Sets 2 - 7\nis limited to one minute. \nPurchase Pulsar for full access \nto all seven sound sets!";



        public TrackSelectScreen()
            : base("Select Sound Set")
        {



            TransitionOnTime = TimeSpan.FromSeconds(1.0f);
            TransitionOffTime = TimeSpan.FromSeconds(1.2);


            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Play");


            // Syncs the level to the current track before labelling.
            Options.AssignLevelBasedOnSelectedTrack();

            // Any value other than 1 to 7 leaves the initial label.
            switch (Options.selectedTrack)
            {

                case 1:
                    trackSelectMenuEntry.Text = "Sound Set: 1";
                    break;

                case 2:
                    trackSelectMenuEntry.Text = "Sound Set: 2";
                    break;

                case 3:
                    trackSelectMenuEntry.Text = "Sound Set: 3";
                    break;

                case 4:
                    trackSelectMenuEntry.Text = "Sound Set: 4";
                    break;

                case 5:
                    trackSelectMenuEntry.Text = "Sound Set: 5";
                    break;

                case 6:
                    trackSelectMenuEntry.Text = "Sound Set: 6";
                    break;

                case 7:
                    trackSelectMenuEntry.Text = "Sound Set: 7";
                    break;



            }




            MenuEntry cancelMenuEntry = new MenuEntry("Back to Main Menu");



            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            // Choosing this entry advances the track, the same as IncrementTrackNumber.
            trackSelectMenuEntry.Selected += TrackSelectMenuEntrySelected;

            buyGameMenuEntry.Selected += BuyGameMenuEntrySelected;


            cancelMenuEntry.Selected += OnCancel;


            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            // This entry sits at index 1, which Update's selectedEntry == 1 test depends on.
            // Inserting an entry before it breaks D-pad cycling.
            MenuEntries.Add(trackSelectMenuEntry);
            //
            if(Guide.IsTrialMode)
            {
                // Added only in trial mode, before Back, so Back's index changes with trial mode.
                MenuEntries.Add(buyGameMenuEntry);
            }

            //
            MenuEntries.Add(cancelMenuEntry);

        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            if (selectedEntry == 1)
            {

                preState = curState;

                // Reads the pad straight from Options.playerID, bypassing InputState.
                curState = GamePad.GetState((PlayerIndex)Options.playerID);

                // Calls IncrementTrackNumber when GPad.DpadRPressed reports true for this pair of
                // readings.
                if (GPad.DpadRPressed(curState, preState))
                {
                    IncrementTrackNumber();

                }


                // Calls DecrementTrackNumber when GPad.DpadLPressed reports true for this pair.
                if (GPad.DpadLPressed(curState, preState))
                {
                    DecrementTrackNumber();

                }

            }




                  // The base update runs after the track handling in the same frame.
                  base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

          
        }




        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {


            LoadingScreen.Load(ScreenManager, true,
                                        new GameplayScreen());
        }


        void TrackSelectMenuEntrySelected(object sender, EventArgs e)
        {
            IncrementTrackNumber();
        }

        void BuyGameMenuEntrySelected(object sender, EventArgs e)
        {

            // Maps the 1-based Game.playerID to a PlayerIndex, so playerID 3 becomes index 2. Any
            // other value, including -1, falls back to index 0.
            PlayerIndex pIndex = (PlayerIndex)0;

            switch (Game.playerID)
            {

                case 1:
                    pIndex = (PlayerIndex)0;
                    break;

                case 2:
                    pIndex = (PlayerIndex)1;
                    break;

                case 3:
                    pIndex = (PlayerIndex)2;
                    break;

                case 4:
                    pIndex = (PlayerIndex)3;
                    break;


            }


            // The marketplace opens only when a gamer is signed in on that pad and has
            // AllowPurchaseContent. In every other case CannotPurchaseScreen is pushed.
            if (Gamer.SignedInGamers[pIndex] != null)
            {

                if (Gamer.SignedInGamers[pIndex].Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(pIndex);
                    

                }
                else
                {
                    this.ScreenManager.AddScreen(new CannotPurchaseScreen());
                      

                }






            }
            else
            {

                this.ScreenManager.AddScreen(new CannotPurchaseScreen());

            }

        }

		  
		  ///////////////////////////

		   public void IncrementTrackNumber()
            {

                // Wraps past numberOfLevels back to 1. For example, if numberOfLevels were 7,
                // track 7 becomes 8 and then 1. The trial and full branches apply the same rule.
                Options.selectedTrack++;

			  if ( Guide.IsTrialMode )
               {    
					if ( Options.selectedTrack > Options.numberOfLevels )
					{
						Options.selectedTrack = 1;
                    }

               }
			  else
			   {


                     if ( Options.selectedTrack > Options.numberOfLevels )
                     {
                         Options.selectedTrack = 1;
                    }

			   }
                

					 // Must run after the wrap so the level matches the final track number.
					 Options.AssignLevelBasedOnSelectedTrack();

					switch (Options.selectedTrack)
					{

                        case 1:
						trackSelectMenuEntry.Text = "Sound Set: 1";
						break;

						case 2:
						trackSelectMenuEntry.Text = "Sound Set: 2";
						break;

						case 3:
						trackSelectMenuEntry.Text = "Sound Set: 3";
						break;

                        case 4:
                        trackSelectMenuEntry.Text = "Sound Set: 4";
                        break;

                        case 5:
                        trackSelectMenuEntry.Text = "Sound Set: 5";
                        break;

                        case 6:
                        trackSelectMenuEntry.Text = "Sound Set: 6";
                        break;

                        case 7:
                        trackSelectMenuEntry.Text = "Sound Set: 7";
                        break;



                    }


            }


            public void DecrementTrackNumber()
            {

                // Wraps backward from 1 to 0 and then to numberOfLevels.
                Options.selectedTrack--;

                if (Options.selectedTrack == 0)
                {
                    Options.selectedTrack = Options.numberOfLevels;
                }



                Options.AssignLevelBasedOnSelectedTrack();

                // Only 1 to 7 are labelled, so a higher track keeps the previous text.
                switch (Options.selectedTrack)
                {

                    case 1:
                        trackSelectMenuEntry.Text = "Sound Set: 1";
                        break;

                    case 2:
                        trackSelectMenuEntry.Text = "Sound Set: 2";
                        break;

                    case 3:
                        trackSelectMenuEntry.Text = "Sound Set: 3";
                        break;

                    case 4:
                        trackSelectMenuEntry.Text = "Sound Set: 4";
                        break;

                    case 5:
                        trackSelectMenuEntry.Text = "Sound Set: 5";
                        break;

                    case 6:
                        trackSelectMenuEntry.Text = "Sound Set: 6";
                        break;

                    case 7:
                        trackSelectMenuEntry.Text = "Sound Set: 7";
                        break;

                }



            }

          
        
		
        public override void Draw(GameTime gameTime)
        {

          

            // The message uses its own Begin and End before base.Draw, so the menu draws over it.
            // Its position is fixed in pixels rather than set from the viewport.
            if (Guide.IsTrialMode)
            {

                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                spriteBatch.Begin();
                spriteBatch.DrawString(ScreenManager.FontSmall, message, new Vector2(260, 490), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spriteBatch.End();
            }

            base.Draw(gameTime);





        }
    }

}
