using UnityEngine;

/// <summary>
/// Component with an empty Start; it holds no state.
/// </summary>
public class Tester : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
