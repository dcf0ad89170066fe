using System;
using System.Collections.Generic;
using System.Runtime;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using TSMap = System.Collections.Generic.Dictionary<string, System.TimeSpan>;
using PolychromeLib;



namespace Pulsar 
{
	/// <summary>
	/// Scene built from the cue table, the three backing loops and the note durations below. It has
	/// one section and loops.
	/// </summary>
	class Scene_4:AmbScene
	{

		public Scene_4()
		{

 			_name = "scene 4"; //name here
        	
			sections.Add ( Sec0() );

			looping = true;

		}

        public string[] GetCueNames() 
        {
            
            // Position in this array is the cue index, which the trailing numbers mark. The list
            // must fill all 16 slots because the size is fixed in the declaration.
            string[] cueNames = new string[16]  //modify for the number of cues in project
            {

				"hotMetal_4",  		//0			
				"hotMetal_3",		//1
				"hotMetal_2",		//2
				"hotMetal_1",		//3
				"synth_4",	//4
				"synth_3",	//5
				"synth_2",	//6
				"synth_1",	//7
				"swampPerc_2",	
				"swampPerc_1",		//9
				"darkHit",			//10
				"kick_1",		//11
				"bass_4",
				"bass_3",	//13
				"bass_2",		//14
				"bass_1"			//15

              
            };

           return cueNames;

        }

		public Sequence[] GetLoops()
		{

			// Three backing loops, each played in the Music sound category.
			Sequence[] loops = new Sequence[3];

			//						name			cueName			catName			rows
            loops[0] = new Sequence("1", "pad_1", SoundCategory.Music );


            loops[1] = new Sequence("2", "arp_1", SoundCategory.Music );


            loops[2] = new Sequence("3", "oddLoop", SoundCategory.Music );
			

			return loops;

		}

		public int[] GetNoteDurations() //returns an array of ints, each item being the duration in ticks of then corresponding EDITOR note icon (not snip notes)
		{
			// Twenty entries of 16 ticks each, so every editor note icon lasts the same length.
			int[] dur = new int[20]; //total array size is 20here.  Modify for out set
			
			for (int i = 0; i < 20; i++)
			{

				dur[i] = 16; //everything treated like a "quarter note" of 16th
			}


			return dur;

		}  
        ///////////////////////////////////////////////////
		//Section 0

		AmbSection Sec0(  )
		{
			

			AmbSection section = new AmbSection();
		
			section.Initialize();

			return section;
		}







        public override void Update(GameTime gameTime)
        {
           
			
			

 					

			// Only section 0 exists, so any other curSecID leaves the scene without per-section
			// updates.
			switch(curSecID)
            {

                case 0: 

                UpdateSec0(gameTime);

                break;

            }


          
        }



        private void UpdateSec0(GameTime gameTime)
        {

          
        }






	}

}
