/*
 * Maps state indices to concrete State objects. SetState ends the current state with a fresh
 * instance of the requested one, and End(nextState) then moves the machine there. GetState only
 * builds the instance. Both read NavigationStateMachine.Instance, so callers check it first.
 */
using UnityEngine;

public static class States
{
    public enum Index
    {
        State = -1,
        Menu_MainMenu = 0,
        Menu_Credits = 1,
        Menu_Options = 2,
        /// <summary>
        /// The numbers are fixed, not ordinal: Menu_Loading is 7 though declared fourth, so an int
        /// must be converted by value.
        /// </summary>
        Menu_Loading = 7,
        Game_Game = 3,
        Game_Pause = 4,
        Game_GameOver = 5,
        Game_Transition = 6,
    }

    public static void SetState(Index stateIndex)
    {
        switch (stateIndex)
        {
            case Index.Menu_MainMenu:
                // This needs a current state, which the machine's Start sets. The outgoing state
                // decides what happens on the way out, such as MenuState hiding its intro group
                // before it hands over.
                NavigationStateMachine.Instance.State.End(new MenuState(NavigationStateMachine.Instance)); break;
            case Index.Menu_Credits:
                NavigationStateMachine.Instance.State.End(new CreditsState(NavigationStateMachine.Instance)); break;
            case Index.Menu_Options:
                NavigationStateMachine.Instance.State.End(new OptionsState(NavigationStateMachine.Instance)); break;
            case Index.Menu_Loading:
                NavigationStateMachine.Instance.State.End(new LoadingState(NavigationStateMachine.Instance)); break;
            case Index.Game_Game:
                NavigationStateMachine.Instance.State.End(new GameState(NavigationStateMachine.Instance)); break;
            case Index.Game_Pause:
                NavigationStateMachine.Instance.State.End(new PauseState(NavigationStateMachine.Instance)); break;
            case Index.Game_GameOver:
                NavigationStateMachine.Instance.State.End(new GameOverState(NavigationStateMachine.Instance)); break;
            case Index.Game_Transition:
                NavigationStateMachine.Instance.State.End(new TransitionState(NavigationStateMachine.Instance)); break;
            case Index.State:
            // Index.State and unknown values leave the current state unchanged.
            default: break;
        }
    }

    public static State GetState(Index stateIndex)
    {
        State state = null;
        switch (stateIndex)
        {
            case Index.Menu_MainMenu:
                state = new MenuState(NavigationStateMachine.Instance); break;
            case Index.Menu_Credits:
                state = new CreditsState(NavigationStateMachine.Instance); break;
            case Index.Menu_Options:
                state = new OptionsState(NavigationStateMachine.Instance); break;
            case Index.Menu_Loading:
                state = new LoadingState(NavigationStateMachine.Instance); break;
            case Index.Game_Game:
                state = new GameState(NavigationStateMachine.Instance); break;
            case Index.Game_Pause:
                state = new PauseState(NavigationStateMachine.Instance); break;
            case Index.Game_GameOver:
                state = new GameOverState(NavigationStateMachine.Instance);break;
            case Index.Game_Transition:
                state = new TransitionState(NavigationStateMachine.Instance); break;
            case Index.State:
            default:
                // Here Index.State and unknown values give a plain State, whose Start and End do
                // nothing.
                state = new State(NavigationStateMachine.Instance); break;
        }
        return state;
    }
}
