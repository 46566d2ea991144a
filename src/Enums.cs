/// <summary>
/// Hero identities, where None means a random knight; also skill kinds.
/// </summary>
public enum Heroes
{
    None = 0,
    Talbot = 1,
    Hood = 2,
    Morion = 3,
    Ancel = 4,
    Eng = 5,
}

public enum SkillEnum
{
	Intellect,
	Aggra,
	Carapase,
	Helicers,
	Armor,
	Glands,
	Rock,
	Rush,
}
