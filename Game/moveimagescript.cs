/*
 * Moves its UI element one unit right every frame and logs the x position. Because no deltaTime is
 * used, its speed follows the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveimagescript : MonoBehaviour
{
    void Start()
    {
        Debug.Log(gameObject.GetComponent<RectTransform>().position);
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<RectTransform>().position = new Vector3(gameObject.GetComponent<RectTransform>().position.x + 1, gameObject.GetComponent<RectTransform>().position.y, gameObject.GetComponent<RectTransform>().position.z);
        Debug.Log(gameObject.GetComponent<RectTransform>().position.x);
    }
}
