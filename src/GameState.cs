/*
 * Shows the containers on the object tagged for the game when started, and hides them when ended.
 * Ending then passes control on to the given next state, or to a new menu state when none is
 * given.
 */
using UnityEngine;

public class GameState : State
{
    public GameState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        if (GameObject.FindGameObjectWithTag("States/Game/Game").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(true); }
    }

    public override void End()
    {
        End(new MenuState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        if (GameObject.FindGameObjectWithTag("States/Game/Game").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(false); }

        base.End(nextState);
    }
}
