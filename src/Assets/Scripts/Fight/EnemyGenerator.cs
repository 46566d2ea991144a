/*
 * Builds a list of enemies, all at the same level.
 */
using System.Collections.Generic;
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Fight
{
    public static class EnemyGenerator
    {
        public static List<Hero> Generate(int count, int level)
        {
            var result = new List<Hero>();
            // A count of zero or less gives an empty list.
            for (int i = 0; i < count; i++)
            {
                result.Add(Hero.GenerateEnemy(level));
            }
            return result;
        }
    }
}
