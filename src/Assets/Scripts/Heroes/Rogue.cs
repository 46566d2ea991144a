/*
 * Rogue stats; attack is level plus Dex plus half of Str and Int, e.g. 1 + 5 + 2.5 = 8.5 at level
 * 1.
 */
namespace Assets.Scripts.Heroes
{
	public class Rogue : Hero
	{
		public Rogue(string name) : base(name)
		{
			Str = 2;
			Dex = 5;
			Int = 3;
			Hp = MaxHp = 100;
		}

		public override double GetAttack()
		{
			return Level + Dex + (Str + Int)/2.0;
		}
	}
}
