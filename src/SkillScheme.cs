/// <summary>
/// Per-level stat bonuses, display text and the prerequisite skill for one skill.
/// </summary>
public class SkillScheme
{
	public string Name;
	public string Description;
	public int Levels;
	public SkillEnum? Required;
	public int HP;
	public int Damage;
	public int Armor;
	public int ArmorRegen;
	public int HitPointsRegen;
}
