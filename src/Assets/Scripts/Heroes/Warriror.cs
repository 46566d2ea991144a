/*
 * Warrior stats with 150 HP; attack is level plus Str plus half of Dex and Int, e.g. 1 + 5 + 2.5 =
 * 8.5.
 */
namespace Assets.Scripts.Heroes
{
	public class Warriror : Hero
	{
		public Warriror(string name) : base(name)
		{
			Str = 5;
			Dex = 3;
			Int = 2;
			Hp = MaxHp = 150;
		}

		public override double GetAttack()
		{
			return Level + Str + (Dex + Int)/2.0;
		}
	}
}
