/*
 * Shows the player's world Z with no decimals in this object's Text and copies it to the static
 * distance, but only while a run is started and not over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class distanceCal : MonoBehaviour {

	public static float distance=0;
	public static bool isGameOver;

	public GameObject Player;

	// Use this for initialization
	void Awake () {

		// Uses the first child of the object named Player, overwriting any Inspector value.
		Player=GameObject.Find("Player").transform.GetChild (0).transform.gameObject;

	}
	
	// Update is called once per frame
	void Update () {

		if (isGameOver == false && MyGameController.isStart == true) {
			GetComponent<UnityEngine.UI.Text> ().text =Player.transform.position.z.ToString("F0");
			distance = Player.transform.position.z;
		}
	}
		
}
