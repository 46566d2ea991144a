/*
 * Splits a damage total across heroes one call at a time. Each hit is a random fraction of the
 * original total, and hits stop once the remaining budget reaches zero or below.
 */
using System;
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Fight
{
    public class DamageDistributor
    {
        private readonly double _originDamage;
        private double _restDamage;
        private readonly Random _random;

        public DamageDistributor(double damage)
        {
            // Hit sizes come from the original total, while _restDamage only decides when to stop.
            _originDamage = _restDamage = damage;
            _random = new Random(DateTime.Now.Millisecond);
        }

        public void Damage(Hero hero)
        {
            if (_restDamage <= 0)
            {
                return;
            }
            double divider = 0.5;
            if (hero is Warriror)
            {
                // System.Random.Next excludes its upper bound, so each listed class takes 20% to
                // 39% of the total. Any other hero type keeps the 0.5 default.
                divider = _random.Next(20, 40) / 100.0;
            }
            if (hero is Rogue)
            {
                divider = _random.Next(20, 40) / 100.0;
            }
            if (hero is Wizard)
            {
                divider = _random.Next(20, 40) / 100.0;
            }
            if (hero is Priest)
            {
                divider = _random.Next(20, 40) / 100.0;
            }
            // Truncated to int. With a total of 100 and a fraction of 0.3, the hero loses 30 HP
            // and 70 remains; the last hit may go past the remaining budget.
            var damage = (int)(_originDamage * divider);
            hero.Hp -= damage;
            _restDamage -= damage;
        }
    }
}
