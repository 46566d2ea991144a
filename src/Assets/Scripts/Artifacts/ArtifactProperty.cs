/*
 * Artifact properties that carry an integer magnitude. The price grows with the square of that
 * magnitude. Each subclass states how useful the property is for each hero type.
 */
using System;
using Assets.Scripts.Heroes;

namespace Assets.Scripts.Artifacts
{
    public abstract class ArtifactPropertyWithValue : IArtifactProperty
    {
        public ArtifactPropertyWithValue(int value)
        {
            Value = value;
        }

        public string Name { get; protected set; }

        public int Value { get; set; }

        /// <summary>
        /// Квадрат размера эффекта
        /// </summary>
        public int GetPrice()
        {
            // The square makes price grow fast and ignore sign: a value of 3 or of -3 both cost 9.
            return Value * Value;
        }

        public abstract double HeroProfitIndex(Hero hero);
    }

    public class ChangeStrProperty : ArtifactPropertyWithValue
    {
        public ChangeStrProperty(int value) : base(value)
        {
            // Name is built once here from the value stored by the base constructor; later changes
            // to Value do not update it.
            Name = "Сила +" + Value;
        }

        public override double HeroProfitIndex(Hero hero)
        {
            // Weights the bonus by hero type: full for Warriror, 0.75 for Rogue, 0.5 for Wizard
            // and Priest. A +4 bonus therefore scores 4, 3 and 2.
            if (hero is Warriror)
            {
                return Value;
            }
            if (hero is Rogue)
            {
                return Value * 0.75;
            }
            if (hero is Wizard)
            {
                return Value * 0.5;
            }
            if (hero is Priest)
            {
                return Value * 0.5;
            }
            
            // A Hero subclass not listed above throws instead of getting a default weight.
            throw new Exception("Для класса " + hero + " не задан HeroProfitIndex для типа " + GetType());
        }
    }
}
