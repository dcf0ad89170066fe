using Microsoft.Xna.Framework;

namespace Pulsar
{
    /// <summary>
    /// One step of a PSeq row. energy runs from 0 (no note) to 100 (a new note); the note plays at
    /// volume energy / 100. Where notes fade, each bar takes energyLossPerBar away, and a note at
    /// or below minEnergy is removed.
    /// </summary>
    public class PNote
    {
        public float energy;
        public float minEnergy = 10;
        public float volume;
        public float energyLossPerBar = 10;
        /// <summary>
        /// Energy change per update with the stick fully up or down.
        /// </summary>
        public float modulationRate = 2;

        public void Initialize()
        {
            energy = 100;
            volume = 1;
        }

        public void Clear()
        {
            energy = 0;
            volume = 0;
        }

        public void Update()
        {
            energy = MathHelper.Max(energy - energyLossPerBar, 0);
            volume = energy / 100;
        }

        /// <summary>
        /// Stick up raises the energy of a placed note, stick down lowers it, within minEnergy and
        /// 100; an empty step stays empty.
        /// </summary>
        public void ModulateEnergy(float stickY)
        {
            if (energy <= 0)
                return;

            energy = MathHelper.Clamp(energy + stickY * modulationRate, minEnergy, 100);
            volume = energy / 100;
        }
    }
}
