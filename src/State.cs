/*
 * Base class for navigation states. Start and the plain End do nothing, and End(nextState) asks
 * the owning machine to switch. The name is taken from the runtime type, such as "MenuState".
 */
using UnityEngine;

public class State : MonoBehaviour
{
    protected string _name;

    protected NavigationStateMachine NavigationStateMachine;

    public State(NavigationStateMachine navigationStateMachine)
    {
        _name = GetType().Name;
        this.NavigationStateMachine = navigationStateMachine;
    }

    public virtual void Start() { }

    public virtual void End() { }

    public virtual void End(State nextState)
    {
        this.NavigationStateMachine.SetState(nextState);
    }

    public string GetName()
    {
        return _name;
    }

    public NavigationStateMachine GetNavigationStateMachine()
    {
        return this.NavigationStateMachine;
    }
}
