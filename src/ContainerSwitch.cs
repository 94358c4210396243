/*
 * Shows or hides a list of objects together; Awake hides all of them, and they stay hidden until
 * SetContainersActive(true) is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class ContainerSwitch : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _containers = new List<GameObject>();

    private void Awake()
    {
        foreach (GameObject container in _containers)
        {
            container.SetActive(false);
        }
    }

    public void SetContainersActive(bool value)
    {
        foreach (GameObject container in _containers)
        {
            container.SetActive(value);
        }
    }
}
