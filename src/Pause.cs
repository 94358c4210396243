/*
 * Escape toggles between Game_Pause and Game_Game, choosing by the static isPause flag; PauseApp
 * can also be called directly.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    public static bool isPause;

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape)) return;

        PauseApp();
    }

    public void PauseApp()
    {
        if (!NavigationStateMachine.Instance) return;

        if (isPause) States.SetState(States.Index.Game_Game);
        else States.SetState(States.Index.Game_Pause);
    }
}
