using UnityEngine;
using UnityEngine.SceneManagement;

public class SkillWindowHandler : MonoBehaviour
{
	public HudCanvasHandler HudCanvas;
	public Tooltip Tooltip;		

	public SkillSlot CurrentSlot;

	private void Update ()
	{
		// A zero-direction ray tests only the collider under the cursor. The tooltip is set up
		// once when hovering starts, and it is cleared when no skill slot is hit.
		RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition).origin, new Vector2 (0f, 0f));
		if (hit && hit.collider.gameObject.GetComponent<SkillSlot> () != null) {
			if (CurrentSlot == null) {
				CurrentSlot = hit.collider.gameObject.GetComponent<SkillSlot> ();
				Tooltip.gameObject.SetActive (true);
				Tooltip.transform.position = CurrentSlot.transform.position;
				Tooltip.SetData (CurrentSlot.Scheme);			
			}
		} else if(CurrentSlot != null){
			Tooltip.gameObject.SetActive (false);
			CurrentSlot = null;
		}
	}

	/// <summary>
	/// Counts visits to the skill window. After stageConfig.ApproachCount visits the stage advances
	/// and the counter resets; with a count of 2, every second Close advances the stage. The stage
	/// is capped at 3.
	/// </summary>
	public void Close()
	{
		var stageConfig = StageDictionary.Stages [Account.CurrentStage];
		Account.ApproachCount++;
		if (Account.ApproachCount >= stageConfig.ApproachCount) {
			Account.ApproachCount = 0;
			Account.CurrentStage++;

            if (Account.CurrentStage > 3)
                Account.CurrentStage = 3;
        }

		SceneManager.LoadScene ("main");
	}
}
