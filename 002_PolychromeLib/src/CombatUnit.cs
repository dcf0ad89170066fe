/*
 * Holds a combat unit's stats as public floats; every stat except mana and magic resistance starts
 * at 10, and the constructor sets nothing further.
 */
namespace PolychromeLib
{
    public class CombatUnit
    {
        public float magicResistance;
        public float mana;
        public float timeUnits = 10.0f;
        public float speed = 10.0f;
        public float hitPoints = 10.0f;
        public float reactions = 10.0f;
        public float rangedAccuracy = 10.0f;
        public float hthAccuracy = 10.0f;
        public float intelligence = 10.0f;
        public float bravery = 10.0f;
        public CombatUnit()
        {
        }
    }
}
