using UnityEngine;

public class CountText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rewrites the label every frame from the static pass count, so it follows resets on
		// retry.
		GetComponent<UnityEngine.UI.Text>().text = CollisonScript.count.ToString ();
	
	}
}
