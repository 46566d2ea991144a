/*
 * At Start, swaps itself for a SkillSlot prefab instance, copying its parent, position and scale,
 * binding the skill, scheme and current level, then destroying itself.
 */
using UnityEngine;

public class SkillSlotPlaceholder : MonoBehaviour
{
	public SkillEnum Skill;
	public GameObject SkillSlotPrefab;
	public Sprite[] SkillIcons;

	public void Start()
	{
		var obj = Instantiate (SkillSlotPrefab);

		obj.transform.SetParent (transform.parent);
		obj.transform.position = transform.position;
		obj.transform.localScale = transform.localScale;

		var slot = obj.GetComponent<SkillSlot> ();

		slot.Skill = Skill;
		slot.Scheme = SkillDictionary.Items [Skill];

		int currentLevel;
		if (!Account.Skills.TryGetValue (Skill, out currentLevel)) {
			currentLevel = 0;
		}

		// The icon is chosen by the skill's enum value, so SkillIcons must follow SkillEnum's
		// order.
		slot.SetData (SkillIcons [(int)Skill], currentLevel, slot.Scheme.Levels);
		Destroy (gameObject);
	}
}
