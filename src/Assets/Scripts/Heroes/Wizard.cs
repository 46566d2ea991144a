/*
 * Wizard stats; attack is level plus Int plus half of Str and Dex, e.g. 1 + 5 + 2.5 = 8.5 at level
 * 1.
 */
namespace Assets.Scripts.Heroes
{
	public class Wizard : Hero
	{
		public Wizard(string name) : base(name)
		{
			Str = 2;
			Dex = 3;
			Int = 5;
			Hp = MaxHp = 100;
		}

		public override double GetAttack()
		{
			return Level + Int + (Str + Dex)/2.0;
		}
	}
}
