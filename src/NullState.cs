/// <summary>
/// A state whose Start and plain End do nothing; End(nextState) just hands over to the machine.
/// </summary>
public class NullState : State
{
    public NullState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }
    public override void Start() { }
    public override void End() { }
    public override void End(State nextState)
    {
        base.End(nextState);
    }
}
