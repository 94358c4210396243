/*
 * Shows the containers on the object tagged for options when started, and hides them on end before
 * handing over to the next state.
 */
using UnityEngine;

public class OptionsState : State
{
    public OptionsState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Options").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(true); }
    }

    public override void End()
    {
        // With no next state given, leaving options goes back to the menu.
        End(new MenuState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Options").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(false); }

        base.End(nextState);
    }
}
