using UnityEngine;

/// <summary>
/// Holds a serialized state index with no behaviour.
/// </summary>
public class CheckState : MonoBehaviour
{
    [SerializeField] private States.Index _state;

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
