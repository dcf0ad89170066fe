/*
 * A radial formation that places a core model at the given position and fills an array of the
 * requested number of spokes from the spoke model passed in.
 */
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	public class FormRadial : Formation
	{
		KModel core;
		KModel[] spokes;

		public FormRadial(int numSpokes, KModel thisCore, KModel thisSpoke, Vector3 thisPos, float thisRadius)
		{	
			spokes = new KModel[numSpokes];
			core = thisCore;
			core.position = thisPos;
			
			for (int i = 0; i < numSpokes; ++i)
			{
				spokes[i] = thisSpoke;
			}
		}
	}
}
