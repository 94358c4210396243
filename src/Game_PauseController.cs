/*
 * Pause menu buttons: continue returns to Game_Game, restart reloads the Game scene before
 * entering Game_Game, and quit goes to the main menu.
 */
using UnityEngine;

public class Game_PauseController : MonoBehaviour
{
    public void OnContinueClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Game_Game);
    }

    public async void OnRestartClick()
    {
        if (!SceneChangerManager.Instance) return;
        // Awaited so that the Game_Game state starts only once the scene has loaded.
        await SceneChangerManager.Instance.ChangeMainScene(Scenes.Index.Game);

        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Game_Game);
    }

    public void OnQuitClick()
    {
        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Menu_MainMenu);
    }
}
