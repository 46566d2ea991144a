/*
 * A named artifact property that reports a price and rates its value for a given hero.
 */
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Artifacts
{
    public interface IArtifactProperty
    {
        string Name { get; }
        double HeroProfitIndex(Hero hero);

        int GetPrice();
    }
}
