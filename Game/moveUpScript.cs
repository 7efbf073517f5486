using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so attaching it changes nothing at runtime.
/// </summary>
public class moveUpScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
