/*
 * Handles the pause button by moving the navigation state to Game_Pause.
 */
using UnityEngine;

public class Game_GameController : MonoBehaviour
{
    public void OnPauseClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Game_Pause);
    }
}
