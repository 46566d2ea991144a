/*
 * A window showing a quest step: its decision as the header, its description, and the non-empty
 * descriptions of its backwashes. Up to four buttons are labelled with the decisions of the
 * following steps. Show stops time and raises the window; Hide resumes time. Awake caches the
 * buttons, so it must run before UpdateByQuestStep.
 */
using System.Linq;
using Assets.Scripts.Quests;
using Assets.Scripts.Quests.Backwashes;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
	public class QuestStepWindowManager : MonoBehaviour
	{
		private Button[] _buttons;

		public void UpdateByQuestStep(QuestStep questStep)
		{
			Utils.SetChildText(gameObject, "TextHeader", questStep.Decision);
			Utils.SetChildText(gameObject, "TextBody", questStep.Description);

			var strBackwashes = string.Empty;
			// Backwashes with an empty description are skipped, and the panel is hidden when none
			// of them has text.
			foreach (var backwash in questStep.Backwashes)
				if (backwash.GetDescription().Length != 0)
					strBackwashes += backwash.GetDescription() + "\n";
			var panelBackwashes = transform.FindChild("PanelBackwashes");
                panelBackwashes.gameObject.SetActive(strBackwashes.Length != 0);
			Utils.SetChildText(gameObject, "TextBackwashes", strBackwashes);

			// Buttons beyond the number of next steps are hidden; any next step past the fourth
			// gets no button.
			for (var a = 0; a < _buttons.Length; a++)
			{
				if (questStep.QuestSteps.Count <= a)
					_buttons[a].gameObject.SetActive(false);
				else
				{
					_buttons[a].gameObject.SetActive(true);
					SetMsgToButton(_buttons[a],  questStep.QuestSteps[a].Decision);
				}
			}

			// A step with no next steps is final, so the first button is re-shown and relabelled
			// as the close button.
			if (!questStep.QuestSteps.Any())
			{
				_buttons[0].gameObject.SetActive(true);
			    SetMsgToButton(_buttons[0], "Закрыть");
			}
		}

		public void Show()
		{
			TimeManager.Instance.Stop();
			gameObject.SetActive(true);
			Utils.WindowOnTop(this);
		}

		#region Private using

		private void Awake()
		{
			// Children must be named Button0 to Button3; this order decides which next step each
			// button shows.
			_buttons = new Button[]
			{
				transform.FindChild("Button0").GetComponent<Button>(),
				transform.FindChild("Button1").GetComponent<Button>(),
				transform.FindChild("Button2").GetComponent<Button>(),
				transform.FindChild("Button3").GetComponent<Button>()
			};
		}

		private void SetMsgToButton(Button button, string msg)
		{
			var buttonText = button.GetComponentInChildren<Text>();
			buttonText.text = msg;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
			TimeManager.Instance.Continue();
		}

		#endregion
	}
}
