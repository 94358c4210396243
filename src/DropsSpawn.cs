/*
 * Spawns a random prefab from _spawnList at a random x inside this object's box collider. Each
 * spawn runs as its own coroutine, which starts the next one. The wait between drops grows with
 * the player's coin count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DropsSpawn : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _spawnList = new List<GameObject>();
    [SerializeField]
    private Vector2 _spawnTime = new Vector2(0.3f, 0.5f);

    private void Start()
    {
        StartCoroutine(SpawnDrop(Random.Range(_spawnTime.x, _spawnTime.y)));
    }

    private IEnumerator SpawnDrop(float spawnTime = 2f)
    {
        // With an empty list no further coroutine is started, so spawning stops for good.
        if(_spawnList.Count > 0)
        {
            yield return new WaitForSeconds(spawnTime);

            // The int overload excludes its upper bound, so the index stays between 0 and Count -
            // 1.
            GameObject instance = _spawnList[Random.Range(0, _spawnList.Count)];
            if (instance == null)
            {
                // A null entry skips this drop but keeps the chain going.
                StartCoroutine(SpawnDrop(Random.Range(_spawnTime.x, _spawnTime.y)));
                yield break;
            }

            Vector2 position = transform.position;
            float randomSize = GetComponent<BoxCollider2D>().bounds.extents.x;
            // With extents.x of 2, the drop lands up to 2 units on either side of the spawner.
            position.x += Random.Range(-randomSize, randomSize);
            Instantiate(instance).transform.position = position;

            if (CoinSystem.Instance)
            {
                // More coins mean slower drops: 45 coins gives a wait of 3 to 4 seconds. At 10 or
                // fewer coins the current range is kept, and the next wait is drawn from the
                // updated range.
                if (CoinSystem.Instance.Coins > 50)
                {
                    _spawnTime = new Vector2(4.0f, 5.0f);
                }
                else if (CoinSystem.Instance.Coins > 40)
                {
                    _spawnTime = new Vector2(3.0f, 4.0f);
                }
                else if (CoinSystem.Instance.Coins > 30)
                {
                    _spawnTime = new Vector2(2.0f, 3.0f);
                }
                else if (CoinSystem.Instance.Coins > 20)
                {
                    _spawnTime = new Vector2(1.2f, 2.0f);
                }
                else if (CoinSystem.Instance.Coins > 10)
                {
                    _spawnTime = new Vector2(0.6f, 1.0f);
                }
            }

            StartCoroutine(SpawnDrop(Random.Range(_spawnTime.x, _spawnTime.y)));
        }
    }
}
