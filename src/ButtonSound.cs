/*
 * Plays this object's required AudioSource whenever a pointer presses down on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class ButtonSound : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        this.GetComponent<AudioSource>().Play();
    }
}
