/*
 * Connects the HUD to the player and world. Act maps button actions to player modes or a world
 * call. The modal helpers pause and resume time. When World reports the level has ended, the HUD
 * shows a message, hides stats, fades to black and loads the sleep scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HudCanvasHandler : MonoBehaviour
{
    public World World;

    public SkillWindowHandler SkillModal;

    public ActionEnum SelectedAction; 

    public void Start()
    {
        // Subscribed in Start, so World must be assigned before the scene starts.
        World.OnLevelEnds += World_OnLevelEnds;
    }

    void World_OnLevelEnds(object sender, System.EventArgs e)
    {
        World.Messager.Show("Все негодяи мертвы.");

        World.ShowStats = false;

        // A non-inverse, one-way transition fades the screen to black over pi seconds.
        World.Transition.Inverse = false;
        World.Transition.TwoWay = false;

        World.Transition.OnDone += LevelEnds_Transition_OnDone;
        World.Transition.BeginTransition();
    }


    void LevelEnds_Transition_OnDone(object sender, System.EventArgs e)
    {
        // Unsubscribing first keeps this handler from running on later transitions of the same
        // TransitionHandler.
        World.Transition.OnDone -= LevelEnds_Transition_OnDone;

        SceneManager.LoadScene("sleep");
    }

    public void OpenModal(GameObject modalObject)
    {
        // A timeScale of 0 freezes every deltaTime-driven animation and transition while the modal
        // is open.
        Time.timeScale = 0;
        modalObject.gameObject.SetActive(true);
    }

    public void CloseModal(GameObject modalObject)
    {
        modalObject.gameObject.SetActive(false);
        Time.timeScale = 1;
        // Closing also clears IsSleep, which OpenSkillModal sets.
        World.IsSleep = false;
    }

    public void OpenSkillModal()
    {
        World.Player.Sleep();
        World.IsSleep = true;

        OpenModal(SkillModal.gameObject);
    }

    public void Act(ActionEnum act)
    {
        var pl = World.Player;
        // Actions not listed here have no effect.
        switch (act)
        {
            case ActionEnum.HunterMode:
            pl.DestroyerMode = false;
            break;

            case ActionEnum.DestroyerMode:
            pl.DestroyerMode = true;
            break;

            case ActionEnum.Web:
            case ActionEnum.Catch:
            case ActionEnum.Infect:
            pl.Action = act;
            break;

            case ActionEnum.Call:
            World.Call();
            break;
        }
    }
}
