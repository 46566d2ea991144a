/*
 * Lists eleven equipment slots, including four separately numbered ring slots.
 */
namespace Assets.Scripts.Artifacts
{
    public enum ArtifactEnum
    {
        Head,
        Cloak,
        RightHand,
        LeftHand,
        Armor,
        Belt,
        Boots,
        Ring1,
        Ring2,
        Ring3,
        Ring4
    }
}
