/*
 * A scene-wide life counter that starts at 3 and is reached through a static Instance. Each loss
 * lowers the count and moves to Game_GameOver once the count is zero or below. It then rebuilds
 * the row of life icons under _lifesContainer.
 */
using UnityEngine;

public class LifeSystem : MonoBehaviour
{
    private static LifeSystem instance = null;

    public static LifeSystem Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private Transform _lifesContainer = null;
    [SerializeField]
    private GameObject _lifePrefab = null;

    private int _lifes = 3;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void Start()
    {
        PrintLifes();
    }

    private void Update()
    {
        // Pressing Space removes one life.
        if (!Input.GetKeyDown(KeyCode.Space)) return;
        RestLife(1);
    }

    public void RestLife(int lifes = 1)
    {
        _lifes -= lifes;
        CheckDeath();
        PrintLifes();
    }

    private void PrintLifes()
    {
        if (_lifesContainer == null || _lifePrefab == null) { return; }

        for (int i = 0; i < _lifesContainer.childCount; i++)
        {
            // Destruction is deferred, so each old icon is also deactivated to vanish this frame.
            // Going from 3 lives to 2 hides three icons and creates two.
            Destroy(_lifesContainer.GetChild(i).gameObject, 0.1f);
            _lifesContainer.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 1; i <= _lifes; i++)
        {
            Instantiate(_lifePrefab, _lifesContainer);
        }
    }

    private void CheckDeath()
    {
        if (_lifes <= 0)
        {
            if (!NavigationStateMachine.Instance) return;
            States.SetState(States.Index.Game_GameOver);
        }
    }
}
