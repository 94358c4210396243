/*
 * Back button on the credits screen; returns to Menu_MainMenu.
 */
using UnityEngine;

public class Menu_CreditsController : MonoBehaviour
{
    public void OnBackClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Menu_MainMenu);
    }
}
