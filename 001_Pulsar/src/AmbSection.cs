/*
 * Groups a list of 2D particle systems with a name, a background sprite and a bar counter.
 * Initialize resets the counter and prepares each system in turn, and StartShutDown deactivates
 * them again. Only systems that have an emitter are switched on or off by either method.
 */
using System.Collections.Generic;
using PolychromeLib;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Pulsar
{
    public class AmbSection
    {
        public List<ParticleSystem2D> partSys2Ds = new List<ParticleSystem2D>();

        public string _name;
        public KSprite BkTex;

        public int barCount;

        public void Initialize()
        {
            barCount = 0;
            for (int i = 0; i < partSys2Ds.Count; i++)
            {
                if (partSys2Ds[i].useRandomColor == true)
                    partSys2Ds[i].PickRandomColor();

                // A texture is picked here, once per system, only when the system has a texture
                // array and per-particle random textures are off; otherwise no texture is picked
                // here.
                if (partSys2Ds[i].texArray != null && partSys2Ds[i].randomTexturePerParticle == false)
                    partSys2Ds[i].PickRandomTexture();

                // A system with no emitter keeps whatever active value it already had.
                if (partSys2Ds[i].emitter != null)
                    partSys2Ds[i].active = true;
            }
        }

        public void Update(GameTime gameTime)
        {

        }

        public void AddBackgroundTex(string name)
        {
        }

        public void StartShutDown()
        {
            // Systems are only switched off here; nothing is removed from the list, so Initialize
            // can start them again.
            for (int i = 0; i < partSys2Ds.Count; i++)
            {
                if (partSys2Ds[i].emitter != null)
                    partSys2Ds[i].active = false;
            }
        }


    }
}
