/*
 * Three menu navigation states that show and hide ContainerSwitch groups found by tag. Credits
 * shows its panel and returns to the menu on a plain End. Loading shows a transition for three
 * seconds, loads the Game scene and enters Game_Game. Menu loads the MainMenu scene, shows the
 * intro and frees the cursor, and quits the application on a plain End.
 */
using System.Threading.Tasks;
using UnityEngine;

public class CreditsState : State
{
    public CreditsState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        // Expects an object with this tag to exist, since FindGameObjectWithTag returns null when
        // none is found.
        if(GameObject.FindGameObjectWithTag("States/MainMenu/Credits")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(true);
        }
    }

    public override void End()
    {
        // A plain End, such as the Android back key, returns to the main menu.
        End(new MenuState(NavigationStateMachine));
    }

    public override void End(State nextState)
    {
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Credits")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(false);
        }

        base.End(nextState);
    }
}

public class LoadingState : State
{
    public LoadingState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        // The lookup runs twice so the tagged object is confirmed to exist before its component is
        // read.
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Transition")
            && GameObject.FindGameObjectWithTag("States/MainMenu/Transition")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(true);
        }

        // Keeps the transition visible for three seconds before the game loads.
        await Task.Delay(3000);
        End();
    }

    public override void End()
    {
        // This does not call End(nextState) itself. The switch to Game_Game after loading does,
        // through States.SetState.
        OnEnd();
    }

    private async void OnEnd()
    {
        if (!SceneChangerManager.Instance) return;
        await SceneChangerManager.Instance.ChangeMainScene(Scenes.Index.Game);

        if (!NavigationStateMachine.Instance) return;
        States.SetState(States.Index.Game_Game);
    }

    public override void End(State nextState)
    {
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Transition")
            && GameObject.FindGameObjectWithTag("States/MainMenu/Transition")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(false);
        }

        base.End(nextState);
    }
}

public class MenuState : State
{
    public MenuState(NavigationStateMachine navigationStateMachine) : base(navigationStateMachine) { }

    public override void Start()
    {
        Starting();
    }

    private async void Starting()
    {
        if (!SceneChangerManager.Instance) return;
        // The intro group is looked up only after the MainMenu scene has loaded.
        await SceneChangerManager.Instance.ChangeMainScene(Scenes.Index.MainMenu);

        if(GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            && GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(true);
        }

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Stops the screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public override void End()
    {
        // A plain End, from the exit button or the Android back key, quits the application.
        Application.Quit();

        if (GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            && GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(false);
        }
    }

    public override void End(State nextState)
    {
        if (GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            && GameObject.FindGameObjectWithTag("States/MainMenu/Intro")
            .TryGetComponent(out ContainerSwitch controller))
        {
            controller.SetContainersActive(false);
        }

        base.End(nextState);
    }
}
