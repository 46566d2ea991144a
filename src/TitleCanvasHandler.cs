/*
 * Runs the title screen. A two-way inverse transition shows the logo, then the main menu is
 * revealed with a one-way inverse fade. New Game fades to black and loads the main scene, and Exit
 * quits the application. Each OnDone handler unsubscribes itself, so later runs of the shared
 * transition do not trigger it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class TitleCanvasHandler : MonoBehaviour
{
    public TransitionHandler Transition;

    public GameObject Logo;

    public GameObject MainMenu;

    public void Start()
    {
        Logo.SetActive(true);
        MainMenu.SetActive(false);

        Transition.OnDone += Logo_OnDone;

        // An inverse two-way run lasts 2pi seconds: alpha starts at 1, is 0 by pi/2, and climbs
        // back to 1 between 3pi/2 and 2pi.
        Transition.Inverse = true;
        Transition.TwoWay = true;
        Transition.BeginTransition();
    }

    void Logo_OnDone(object sender, System.EventArgs e)
    {
        Logo.SetActive(false);
        MainMenu.SetActive(true);

        Transition.OnDone -= Logo_OnDone;

        Transition.Inverse = true;
        Transition.TwoWay = false;
        Transition.BeginTransition();
    }

    public void NewGame()
    {
        Transition.Inverse = false;
        Transition.TwoWay = false;

        Transition.OnDone += NewGame_Transition_OnDone;
        Transition.BeginTransition();
    }

    public void Exit()
    {
        Application.Quit();
    }

    void NewGame_Transition_OnDone(object sender, System.EventArgs e)
    {
        Transition.OnDone -= NewGame_Transition_OnDone;

        SceneManager.LoadScene("main");
    }
}
