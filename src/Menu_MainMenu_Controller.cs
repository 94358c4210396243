/*
 * Main menu buttons: play enters Menu_Loading, credits enters Menu_Credits, and exit calls the
 * current state's plain End.
 */
using UnityEngine;

public class Menu_MainMenu_Controller : MonoBehaviour
{
    public void OnPlayClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Menu_Loading);
    }

    public void OnExitClick()
    {
        if (!NavigationStateMachine.Instance) return;
        // In MenuState this quits the application.
        NavigationStateMachine.Instance.State.End();
    }

    public void OnCreditsClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Menu_Credits);
    }
}
