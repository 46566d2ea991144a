/*
 * Plain data holder for the enemy count, enemy level and a modifier of a fight.
 */
namespace Assets.Scripts.Fight
{
    public class FightDescription
    {
        public int EnemyCount { get; set; }

        public int EnemyLevel { get; set; }

        public int Modifier { get; set; }
    }
}
