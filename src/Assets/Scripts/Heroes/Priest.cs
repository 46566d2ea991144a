/*
 * Priest stats; attack is level plus half of all three stats, e.g. at level 1: 1 + 9/2.0 = 5.5.
 */
using UnityEngine;

namespace Assets.Scripts.Heroes
{
	public class Priest : Hero
	{
		public Priest(string name) : base(name)
		{
			Str = 3;
			Dex = 2;
			Int = 4;
			Hp = MaxHp = 100;
		}

		public override double GetAttack()
		{
			return Level + (Str + Dex + Int)/2.0;
		}
	}
}
