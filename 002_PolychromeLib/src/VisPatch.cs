/*
 * A named visual patch grouping several particle systems and an accent system under a shared
 * colour set. Initialize gives every main system colors[1] and the accent colors[2]. Activate and
 * DeActivate switch all of them together, and RandomizeColors rolls new colours and applies them
 * to the first two systems.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
		public class VisPatch
		{
		public string _name;
		public List<ParticleSystem2D> partSys2Ds = new List<ParticleSystem2D>();
		public ParticleSystem2D partSys2DAccent;
		public ParticleSystem2D accent2;
		public Color[] colors;
		public VisPatch(string thisName)
		{
			_name = thisName;
			// The three slots are left at default colours until RandomizeColors runs or the caller
			// fills them.
			colors = new Color[3];
		}
		public void Initialize()
		{
			for (int i = 0; i < partSys2Ds.Count; ++i)
			{
				partSys2Ds[i].Initialize();
				// Colour is applied after Initialize, so it overrides whatever the system's
				// constants set.
				partSys2Ds[i].color = colors[1];
			}
			// The accent system is optional and skipped when null.
			if (partSys2DAccent != null)
			{
				partSys2DAccent.Initialize();
				partSys2DAccent.color = colors[2];
			}
		}
		public void AddPartSys2D(ParticleSystem2D thisPartSys2D)
		{
			partSys2Ds.Add(thisPartSys2D);
		}
		public void Activate()
		{
			for (int i = 0; i < partSys2Ds.Count; ++i)
			{
				partSys2Ds[i].active = true;
			}
			if (partSys2DAccent != null)
			{
				partSys2DAccent.active = true;
			}
		}
		public void DeActivate()
		{
			for (int i = 0; i < partSys2Ds.Count; ++i)
			{
				partSys2Ds[i].active = false;
			}
			if (partSys2DAccent != null)
			{
				partSys2DAccent.active = false;
			}
		}
		public void RandomizeColors()
		{
			colors[0] = KColorMath.RandomColorClamped(0, 360, 0f, .1f, .8f, 1f);
			colors[1] = KColorMath.RandomColorClamped(0, 360, .29f, .32f, .7f, 1f);
			// Indexing element 0 needs at least one system added. Here colors[0] is only stored
			// and is not applied to any system.
			if (partSys2Ds[0] != null)
			{
					partSys2Ds[0].color = colors[1];
			}
			colors[2] = KColorMath.RandomColorClamped(0, 360, .29f, .32f, .7f, 1f);
			if (partSys2Ds.Count > 1)
			{
				if (partSys2Ds[1] != null)
				{
						// The second system takes the accent colour colors[2] rather than
						// colors[1].
						partSys2Ds[1].color = colors[2];
				}
			}
		}
	}
}
