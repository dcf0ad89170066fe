/*
 * Static attack entry points: one attacker against one defender, or a single unit making an area
 * attack.
 */
namespace PolychromeLib
{
	public static class Combat
	{
		public static  void Attack(CombatUnit attacker, CombatUnit defender)
		{
			
		}
		
		public static void AttackAOE(CombatUnit cu)
		{
			
		}
	}
}
