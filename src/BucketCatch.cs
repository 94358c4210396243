/*
 * Receives 2D trigger entries on this object but takes no action on them.
 */
using UnityEngine;

public class BucketCatch : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
    }
}
