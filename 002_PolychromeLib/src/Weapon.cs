/*
 * Holds a weapon's numeric stats and behaviour flags, with DamageType naming the kinds of damage a
 * weapon can deal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace PolychromeLib
{
    public class Weapon
    {
        public float damage, accuracy, timeUnits, rateOfFire, range, attackRadius;
        public DamageType damageType;
        public bool ranged, areaEffect, armorPiercing;
    }

    public enum DamageType { melee, projectile, heat, cold, magic, electricity }
}
