/*
 * Shows one skill's icon and level, and spends one Account.Exp per level up to Scheme.Levels.
 * Update runs every frame, locking the slot and dimming its icon while the prerequisite skill is
 * at level zero or absent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillSlot : MonoBehaviour
{
	public Image IconImage;
	public Text LevelLabel;

	public SkillEnum Skill;
	public SkillScheme Scheme;

	public bool Available;

	public void SetData (Sprite IconSprite, int currentLevel, int maxLevel)
	{
		IconImage.sprite = IconSprite;
		LevelLabel.text = String.Format ("{0}/{1}", currentLevel, maxLevel);
	}

	public void Up()
	{
		if (!Available || Account.Exp <= 0) {
			return;
		}

		int currentLevel;
		if (!Account.Skills.TryGetValue (Skill, out currentLevel)) {
			currentLevel = 0;
		}
		// With Scheme.Levels = 3 and a current level of 2, this step spends 1 Exp, stores 3 and
		// shows "MAX" instead of "3/3".
		if (currentLevel < Scheme.Levels) {
			Account.Exp--;
			currentLevel++;
			Account.Skills[Skill] = currentLevel;
			if (currentLevel < Scheme.Levels)
				LevelLabel.text = String.Format ("{0}/{1}", currentLevel, Scheme.Levels);
			else
				LevelLabel.text = "MAX";
			Account.Skills[Skill] = currentLevel;
		}
	}

	public void Update ()
	{
		if (Scheme.Required != null) {
			int requiredLevel = 0;
			Account.Skills.TryGetValue (Scheme.Required.Value, out requiredLevel);
			if (requiredLevel <= 0) {
				Available = false;
			} else {
				Available = true;
			}
		} else {
			Available = true;
		}

		if(!Available)
		{
			IconImage.color = new Color(0, 0, 0, 0.5f);
		}
		else
		{
			IconImage.color = new Color(1, 1, 1, 1);
		}
	}
}
