/*
 * A persistent singleton that loads scenes asynchronously and lets callers await the loads as
 * Tasks. ChangeMainScene replaces all scenes with one. ChargeAdditiveScenes unloads extra scenes
 * and loads new ones on top. Three flags refuse calls that overlap an operation still in progress,
 * and each wait polls the AsyncOperation with Task.Delay.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChangerManager : MonoBehaviour
{
    private static SceneChangerManager instance = null;

    public static SceneChangerManager Instance
    {
        get { return instance; }
    }

    private Scene _mainScene;
    private List<Scene> _additiveScenes = new List<Scene>();

    public Scene MainScene
    {
        get { return _mainScene; }
    }

    public List<Scene> AdditiveScenes
    {
        get { return _additiveScenes; }
    }

    private bool isSettingMainScene;
    private bool isCleaningAdditiveScenes;
    private bool isAddingAdditiveScenes;

    private void Awake()
    {
        transform.parent = null;
        MakeItSingleton();
    }

    public async Task ChangeMainScene(Scenes.Index mainScene)
    {
        // A second call during a load logs an error and returns at once, without waiting for the
        // running load.
        if (isSettingMainScene)
        {
            Debug.LogError("Main scene is already changing");
            return;
        }

        await SetMainScene(mainScene);
    }

    private async Task SetMainScene(Scenes.Index mainScene)
    {
        isSettingMainScene = true;

        AsyncOperation sceneLoad = SceneManager.LoadSceneAsync((int)mainScene, LoadSceneMode.Single);

        while (!sceneLoad.isDone)
        {
            // Polls once per second, so the await can end up to a second after the load finishes.
            await Task.Delay(1000);
        }

        _mainScene = SceneManager.GetSceneByBuildIndex((int)mainScene);

        isSettingMainScene = false;
    }

    public async Task ChargeAdditiveScenes(Scenes.Index additiveScene)
    {
        // Overlapping calls are ignored silently.
        if (isCleaningAdditiveScenes || isAddingAdditiveScenes) { return; }

        await ClearAdditiveScenes();
        await AddAdditiveScene(additiveScene);
    }

    public async Task ChargeAdditiveScenes(List<Scenes.Index> additiveScenes)
    {
        if (isCleaningAdditiveScenes || isAddingAdditiveScenes) { return; }

        await ClearAdditiveScenes();

        foreach (Scenes.Index additiveScene in additiveScenes)
        {
            await AddAdditiveScene(additiveScene);
        }
    }

    private async Task ClearAdditiveScenes()
    {
        // Returns at once when this class has recorded no additive scene.
        if (_additiveScenes == null || _additiveScenes.Count == 0) { return; }
        isCleaningAdditiveScenes = true;

        // Unloads the scene at index 1 until only the first loaded scene remains; with three
        // scenes loaded, two are unloaded.
        while (SceneManager.sceneCount > 1)
        {
            AsyncOperation sceneUnload = SceneManager.UnloadSceneAsync(SceneManager.GetSceneAt(1).buildIndex);

            while (!sceneUnload.isDone)
            {
                await Task.Delay(10);
            }
        }

        _additiveScenes.Clear();
        isCleaningAdditiveScenes = false;
    }

    private async Task AddAdditiveScene(Scenes.Index additiveScene)
    {
        isAddingAdditiveScenes = true;

        // Additive mode keeps every scene that is already loaded.
        AsyncOperation sceneLoad = SceneManager.LoadSceneAsync((int)additiveScene, LoadSceneMode.Additive);

        while (!sceneLoad.isDone)
        {
            await Task.Delay(10);
            Debug.Log("Charging scene: " + (int)additiveScene + " / progress-" + sceneLoad.progress);
        }

        // The scene just added is the last one loaded.
        Scene newScene = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);

        _additiveScenes.Add(newScene);
        isAddingAdditiveScenes = false;
    }

    private void MakeItSingleton()
    {
        if (instance == null)
        {
            instance = this;
            // DontDestroyOnLoad keeps this manager alive through the Single-mode loads it
            // performs.
            DontDestroyOnLoad(gameObject);
            return;
        }

        Destroy(gameObject);
    }
}
