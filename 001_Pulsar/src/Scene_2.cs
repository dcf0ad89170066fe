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
	class Scene_2:AmbScene
	{

		public Scene_2()
		{

 			_name = "scene 2"; //name here
        	
			sections.Add ( Sec0() );

			looping = true;

		}

        public string[] GetCueNames() 
        {
            
            // Twenty slots, of which only the first 16 hold cues and the last four are null.
            // Position in the array is the cue index.
            string[] cueNames = new string[20]  //modify for the number of cues in project
            {

				"melodic_4",  		//0			
				"melodic_3",		//1
				"melodic_2",		//2
				"melodic_1",		//3
				"hiPerc_1",		//4
				"bongo_1",		//5
				"hiPerc32s",		//6
				"cymbal",		//7
				"snips",		//8
				"snip_1", 		//9
				"snare",			//10
				"kick_1",		//11
				"bass_1",
				"bass_2",		//13
				"bass_3",		//14
				"bass_4",		//15
				null,
				null,
				null,
				null


              
            };

           return cueNames;

        }

		public Sequence[] GetLoops()
		{

			// Three backing loops in the Music category. The first also passes the rows value
			// named in the header comment.
			Sequence[] loops = new Sequence[3];

			//						name			cueName			catName			rows
            loops[0] = new Sequence("1", "backing_1", SoundCategory.Music, 3 );


            loops[1] = new Sequence("2", "arp_1", SoundCategory.Music );


            loops[2] = new Sequence("3", "darkArp", SoundCategory.Music );
			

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
