using UnityEngine;

/// <summary>
/// Holds no behaviour; the visibility callbacks are empty.
/// </summary>
public class OutOfCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnBecameInvisible()
    {
    }
    void OnBecameVisible()
    {
    }
}
