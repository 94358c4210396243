/*
 * Slows time, shows the transition containers if a tagged transition object exists, and ends into
 * a new game state three seconds later if still current. Ending restores time scale 1, hides the
 * containers and hands over to the next state.
 */
using System.Threading.Tasks;
using UnityEngine;

public class TransitionState : State
{
    public TransitionState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        Time.timeScale = 0.05f;
        // The first lookup guards against no tagged object, so the component check never runs on a
        // missing object.
        if (GameObject.FindGameObjectWithTag("States/Game/Transition") && GameObject.FindGameObjectWithTag("States/Game/Transition").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(true); }
        // Task.Delay counts real milliseconds, so the 3000 ms wait is not stretched by the 0.05
        // time scale.
        await Task.Delay(3000);
        // Moves on to play once the delay elapses, unless another state has taken over meanwhile.
        if (NavigationStateMachine.State == this) { End(); }
    }

    public override void End()
    {
        End(new GameState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        Time.timeScale = 1;
        if (GameObject.FindGameObjectWithTag("States/Game/Transition") && GameObject.FindGameObjectWithTag("States/Game/Transition").TryGetComponent<ContainerSwitch>(out var containerSwitch)) { containerSwitch.SetContainersActive(false); }

        base.End(nextState);
    }
}
