/*
 * Writes a skill scheme's name and description into two labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour
{
	public Text SkillNameLabel;
	public Text SkillDescriptionLabel;

	public void SetData (SkillScheme skillScheme)
	{
		SkillNameLabel.text = skillScheme.Name;
		SkillDescriptionLabel.text = skillScheme.Description;
	}
}
