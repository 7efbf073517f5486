using UnityEngine;

public class LevelActivator : MonoBehaviour
{
    public GameObject[] Levels;
    void Start()
    {
        // ButtonScript.LevelNo must be a valid index into Levels; only that one entry is
        // activated.
        Levels[ButtonScript.LevelNo].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
