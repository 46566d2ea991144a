/*
 * Builds artifacts whose name is a slot word plus a suffix.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Artifacts
{
    public static class ArtifactFactory
    {
        public static Artifact CreateChangeStr(ArtifactEnum position, int value)
        {
            // The name is the slot word followed by " силы", for example "Шлем силы" for the Head
            // slot.
            string defaultName = GenerateDefaultName(position);
            defaultName += " силы";
            // The artifact gets exactly one property, a strength change of the given value.
            var properties = new List<IArtifactProperty> { new ChangeStrProperty(value) };
            return new Artifact(defaultName, position, properties);
        }

        private static string GenerateDefaultName(ArtifactEnum position)
        {
            switch (position)
            {
                case ArtifactEnum.Head:
                    return "Шлем";
                case ArtifactEnum.Cloak:
                    return "Плащ";
                case ArtifactEnum.RightHand:
                    return "Меч";
                case ArtifactEnum.LeftHand:
                    return "Щит";
                case ArtifactEnum.Armor:
                    return "Броня";
                case ArtifactEnum.Belt:
                    return "Пояс";
                case ArtifactEnum.Boots:
                    return "Сапоги";
                // All four ring slots share the same word, so rings cannot be told apart by name.
                case ArtifactEnum.Ring1:
                case ArtifactEnum.Ring2:
                case ArtifactEnum.Ring3:
                case ArtifactEnum.Ring4:
                    return "Кольцо";
                // Any slot without its own case falls back to a generic name instead of throwing.
                default:
                    return "НЕХ";
            }
        }
    }
}
