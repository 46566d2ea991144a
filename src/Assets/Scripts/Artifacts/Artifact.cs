/*
 * Item built from a name, an equipment slot and a list of properties. Its description and price
 * are both derived from those properties.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Artifacts
{
    public class Artifact
    {
        public Artifact(string name, ArtifactEnum position, List<IArtifactProperty> properties)
        {
            Name = name;
            Position = position;
            Properties = properties;
        }

        public string Name { get; private set; }

        public ArtifactEnum Position { get; private set; }

        public List<IArtifactProperty> Properties { get; private set; }

        public string GetDescription()
        {
            // Starts from Name and appends each property name on its own tab-indented line, then
            // adds a price line.
            string description = Properties.Aggregate(Name, (current, property) => current + "\n\t" + property.Name);
            description += "\n\tЦена: " + GetPrice();
            return description;
        }

        public int GetPrice()
        {
            // The price is the sum of property prices, so an artifact whose only property is "Сила
            // +3" costs 9; an empty list gives 0.
            return Properties.Sum(p => p.GetPrice());
        }
    }
}
