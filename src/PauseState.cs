/*
 * Sets the shared pause flag, slows time and shows the pause containers when started. Ending
 * clears the flag, restores normal time, hides them and resumes in a new game state unless another
 * next state is passed.
 */
using UnityEngine;

public class PauseState : State
{
    public PauseState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        Pause.isPause = true;
        // Time is slowed to one twentieth of normal speed rather than stopped.
        Time.timeScale = 0.05f;
        if (GameObject.FindGameObjectWithTag("States/Game/Pause").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(true); }
    }

    public override void End()
    {
        End(new GameState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        Pause.isPause = false;
        Time.timeScale = 1;
        if (GameObject.FindGameObjectWithTag("States/Game/Pause").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(false); }

        base.End(nextState);
    }
}
