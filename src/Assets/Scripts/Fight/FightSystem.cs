/*
 * Resolves a party fight against a difficulty class in one call. Party power is the heroes' attack
 * plus a die roll, and it decides victory. The same power margin sets how much of the party's
 * max-HP pool becomes damage, less priest healing, and DamageDistributor spreads that damage from
 * the healthiest hero down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Fight
{
    public class FightSystem
    {
        /// <summary>
        /// Priest healing rolls 0 to 9 per level, and the power roll adds 0 to 7, because Next
        /// excludes the upper bound.
        /// </summary>
        private const int HEAL_DICE = 10;
        private const int RANDOM_DICE = 8;
        
        private readonly int _dc;
        private readonly List<Hero> _party;
        private readonly Random _random;

        public FightSystem(List<Hero> partyHeroes, int difficultyClass)
        {
            _party = partyHeroes;
            _dc = difficultyClass;
            _random = new Random(DateTime.Now.Millisecond);
        }

        public bool Fight()
        {
            double P = CountHeroesPower(_party);
            // Relative margin: power 20 against difficulty 10 gives R = 0.5.
            double R = (P - _dc) / P;
            if (R > 1)
            {
                return true;
            }
            // Any positive margin is a win.
            bool victory = R > 0;
            // Maps the margin to a damage share: R = 0.5 gives 0.25, R = 0 gives 0.5 and R = -1
            // gives 1, the whole pool.
            R = Math.Abs(R - 1) / 2;
            int hpPool = CountHpPool(_party);
            int healHp = CountHealHp(_party);
            // With a pool of 100, a share of 0.25 and 10 healing, 15 damage is dealt; when healing
            // covers it all, nobody is hurt.
            double damage = hpPool * R - healHp;
            if (damage <= 0)
            {
                return victory;
            }
            var damageDistributor = new DamageDistributor(damage);
            // Heroes with the most current HP take hits first, so the weakest are spared while the
            // budget lasts.
            foreach (Hero hero in _party.OrderByDescending(h => h.Hp))
            {
                damageDistributor.Damage(hero);
            }
            return victory;
        }

        private int CountHealHp(List<Hero> heores)
        {
            return heores.Where(h => h is Priest).Select(h => h.Level * _random.Next(HEAL_DICE)).Sum();
        }

        private double CountHeroesPower(List<Hero> heores)
        {
            return heores.Select(h => h.GetAttack()).Sum() + _random.Next(RANDOM_DICE);
        }

        private int CountHpPool(List<Hero> heores)
        {
            return heores.Select(h => h.MaxHp).Sum();
        }
    }
}
