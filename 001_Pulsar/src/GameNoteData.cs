/*
 * Holds eight SceneNoteData slots, one per scene. The empty constructor leaves every slot null
 * until a caller assigns it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;




namespace Pulsar
{
    public class GameNoteData
    {
        public SceneNoteData[] SceneNoteData = new SceneNoteData[8]; //8 scenes


        public GameNoteData()
        {



         
        }





    }

}
