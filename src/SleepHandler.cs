/*
 * Moves the background slowly every frame, and swaps the dialog window for the skill window.
 */
using UnityEngine;

public class SleepHandler : MonoBehaviour
{
	public GameObject Background;
	public DialogHandler DialogWindow;
	public SkillWindowHandler SkillWindow;

	private float backgroundCounter;

	public void Update()
	{
		// The counter grows 0.01 per second, so one sine cycle (2π) takes about 628 s. Y ranges
		// from −10 to 10, and the x scale from 0 to 2.
		backgroundCounter += Time.deltaTime * 0.01f;
		var totalSin = Mathf.Sin (backgroundCounter);
		Background.transform.position = new Vector3 (0f, totalSin * 10, 0f);
		Background.transform.localScale = new Vector3 (1f + Mathf.Sin (backgroundCounter * 1.3f), 1f, 1f);
	}

	public void OpenSkills()
	{		
		DialogWindow.gameObject.SetActive (false);
		SkillWindow.gameObject.SetActive (true);
	}
}
