/*
 * Freezes scaled game time and shows the containers on the object tagged for game over when
 * started. Ending restores normal time, hides them and passes control on to the given next state,
 * or to a new menu state by default.
 */
using UnityEngine;

public class GameOverState : State
{
    public GameOverState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        // A time scale of 0 stops scaled time while the game-over screen is up, and End sets it
        // back to 1.
        Time.timeScale = 0;
        if (GameObject.FindGameObjectWithTag("States/Game/GameOver").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(true); }
    }

    public override void End()
    {
        End(new MenuState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        Time.timeScale = 1;
        if (GameObject.FindGameObjectWithTag("States/Game/GameOver").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(false); }

        base.End(nextState);
    }
}
