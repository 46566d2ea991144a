using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts
{
	public class MainMenu : MonoBehaviour
	{
		public GameObject MainMenuPanel;

		private bool _endOfGame;

		public void EndOfGame(string text)
		{
			// Once set, Escape no longer toggles the menu, so the result screen stays up.
			_endOfGame = true;
			TimeManager.Instance.Stop();
			Utils.SetChildText(gameObject, "TextResult", text);
			MainMenuPanel.SetActive(true);
		}

		public void Exit()
		{
			Application.Quit();
		}

		public void StartNewGame()
		{
			Utils.SetChildText(gameObject, "TextResult", string.Empty);
			// Reloading the scene resets state, but time was stopped by EndOfGame or an open
			// notification, so it is resumed explicitly.
			Time.timeScale = 1;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			TimeManager.Instance.Continue();
		}

		#region Private using

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && !_endOfGame)
			{
				// The panel is still in its old state here, so active means it is about to be
				// hidden.
				if (MainMenuPanel.activeSelf) // just hid menu
				{
					TimeManager.Instance.Continue();
				}
				else // enabled menu
				{
					TimeManager.Instance.Stop();
				}
				MainMenuPanel.SetActive(!MainMenuPanel.activeSelf);
			}
		}

		#endregion
	}
}
