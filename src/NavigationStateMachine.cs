/*
 * A persistent singleton state machine for screen navigation. It starts in MenuState and can load
 * a scene by build index before switching to a given state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationStateMachine : StateMachine
{
    bool lockedLoadScene = false;
    private static NavigationStateMachine instance;
    public static NavigationStateMachine Instance { get { return instance; } }

    private void Awake()
    {
        // Moved to the root because DontDestroyOnLoad applies only to root objects.
        transform.parent = null;
        MakeSingleton();
    }

    void Start()
    {
        SetState(new MenuState(this));
    }

    public void LoadSceneAndState(int sceneIndex, State nextState)
    {
        StartCoroutine(LoadAsyncSceneAndState(sceneIndex, nextState));
    }

    private IEnumerator LoadAsyncSceneAndState(int sceneIndex, State nextState)
    {
        // Requests made while a load is running end here and are dropped.
        if (!lockedLoadScene)
        {
            lockedLoadScene = true;
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneIndex);
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
            // Set after loading so that the new state's Start finds the new scene's objects.
            SetState(nextState);
            lockedLoadScene = false;
        }
    }

    private void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);
    }
}
