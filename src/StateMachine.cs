/*
 * Holds the current and previous State and announces every switch through a static event shared by
 * all machines.
 */
using UnityEngine;

public abstract class StateMachine : MonoBehaviour
{
    public delegate void OnStateChanged(State state);
    public static event OnStateChanged StateChanged;

    public State State { get { return state; } }
    public State PrevState { get { return prevState; } }

    protected State state;
    protected State prevState;

    private void Update()
    {
        // On Android the back button arrives as Escape and ends the current state.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        { state.End(); }
    }

    public virtual void SetState(State state)
    {
        prevState = this.state;
        this.state = state;
        state.Start();
        // Listeners are told only after the new state's Start has run.
        RaiseStateChanged();
    }

    public virtual void SetPrevState()
    {
        // Calling this twice in a row goes back to the state just left, because prevState is
        // overwritten each time.
        SetState(prevState);
    }

    private void RaiseStateChanged()
    {
        if (StateChanged != null)
        {
            StateChanged(state);
        }
    }
}
