/*
 * A falling hazard: any trigger contact takes _lifes lives from LifeSystem. The drop then hides
 * and is destroyed after 0.5 s, and if it is never touched it does the same five seconds after
 * Start.
 */
using System.Collections;
using UnityEngine;

public class BadDrops : MonoBehaviour
{
    [SerializeField, Range(0, 3)]
    private int _lifes = 1;

    protected void OnBucketTouch()
    {
        if (!LifeSystem.Instance) return;

        LifeSystem.Instance.RestLife(_lifes);
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        OnBucketTouch();
        Destroy(gameObject, 0.5f);
        // Renderer and collider are switched off at once, so the drop vanishes and cannot trigger
        // again before it is destroyed.
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
    }

    private void Start()
    {
        StartCoroutine(OnInstance());
    }

    private IEnumerator OnInstance()
    {
        yield return new WaitForSeconds(5.0f);
        Destroy(gameObject, 0.5f);
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
    }

    private void OnDestroy()
    {
        StopCoroutine(OnInstance());
    }
}
