/*
 * Waits for the length of the attached video plus 0.05 seconds, then destroys the parent object
 * and everything under it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

[RequireComponent(typeof(VideoPlayer))]
public class TransitionKiller : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(TransitionKillerCoroutine());
    }

    IEnumerator TransitionKillerCoroutine()
    {
        yield return new WaitForSeconds((float)GetComponent<VideoPlayer>().length + 0.05f);
        Destroy(transform.parent.gameObject);
    }
}
