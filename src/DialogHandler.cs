/*
 * Runs a branching dialog for the current stage and keeps it as one growing transcript in Text.
 * Start opens at the node flagged StageFirstTime, or else the stage's first node. LoadNode appends
 * that node's text and fills the answer slots. SelectAnswer, called with a slot index, appends the
 * chosen answer, loads the answer's next node and scrolls to the bottom. An Exit answer instead
 * hands control to SleepHandler's skill screen.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class DialogHandler : MonoBehaviour
{
	public SleepHandler SleepHandler;

	DialogNode currentNode;
	public Text[] Answers;

	public GameObject DialogTextPrefab;
	public Text Text;

	public ScrollRect Scroll;

	private void Start()
	{
		// If the stage has no first-time node and no nodes at all, First() throws.
		var dialog = DialogManager.Dialog[Account.CurrentStage];
		DialogNode firstNode = null;
		var firstTimeNode = dialog.Where(x => x.StageFirstTime).FirstOrDefault();

		if (firstTimeNode != null)
			firstNode = firstTimeNode;
		else
			firstNode = dialog.First();

		LoadNode(firstNode);
	}

	public void SelectAnswer(int i)
	{
		// LoadNode leaves a slot blank past the node's answers or while its heroes live.
		if (Answers[i].text.Length == 0)
			return;
		Answers[i].gameObject.GetComponent<AudioSource>().Play();
		var answer = currentNode.Answers[i];

		Text.text += "\n\n";

		if (answer.Command || answer.Exit)
		{
			// Exit returns before any answer text is appended, so the transcript only gains the
			// two newlines.
			if (answer.Exit)
			{
				SleepHandler.OpenSkills();
				return;
			}
		}

		if (answer.Command)
			Text.text += "[" + answer.Text + "]";
		else
			Text.text += answer.Text.Trim();

		LoadNode(answer.Node);

		// The first forced update lays out the new text so that position 0 reaches its true
		// bottom.
		Canvas.ForceUpdateCanvases();
		Scroll.verticalNormalizedPosition = 0;
		Canvas.ForceUpdateCanvases();
	}

	public void LoadNode(DialogNode node)
	{
		Text.text += "\n\n";
		currentNode = node;

		Text.text += node.Text.Trim();

		for (int i = 0; i < Answers.Length; i++)
		{
			if (i < node.Answers.Length)
			{
				var ans = node.Answers[i];

				if (ans.RequieredHeroes != null && ans.RequieredHeroes.Any())
				{
					if (ans.RequieredHeroes.All(x => Account.KilledHeroes.Contains(x)))
					{
						Answers[i].text = ans.Text;
					}
					else
						Answers[i].text = string.Empty;
				}
				else
					Answers[i].text = ans.Text;
			}
			else
				Answers[i].text = string.Empty;
		}
	}
}
