/*
 * On any trigger contact, runs the empty OnBucketTouch hook, hides the object and destroys it
 * after 0.5 s.
 */
using UnityEngine;

public class DropsBase : MonoBehaviour
{
    protected void OnTriggerEnter2D(Collider2D collision)
    {
        OnBucketTouch();
        Destroy(gameObject, 0.5f);
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
    }

    protected void OnBucketTouch()
    {
        
    }
}
