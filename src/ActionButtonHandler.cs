/*
 * Forwards a button press to the HUD, passing this button's configured action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionButtonHandler : MonoBehaviour
{
    public HudCanvasHandler Hud;
    public ActionEnum Action;

    public void Handler()
    {
        Hud.Act(Action);
    }
}
