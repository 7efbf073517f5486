/*
 * Slides a progress arrow along X from 0 toward -6 as the player's local Z goes from 0 to
 * maxDistance; updates stop once Z reaches maxDistance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DistanceBar : MonoBehaviour {

	public GameObject arrow;
	float offset;
	public static float maxDistance = 1000f;
	public GameObject player;
	private float hDist = 1000;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (player.transform.localPosition.z < maxDistance) {
			// For example, z = 500 gives -(6 / 1000) * 500 = -3.
			arrow.transform.localPosition = new Vector3 (  - ((6f / maxDistance) * player.transform.localPosition.z) , 0f, 0f);
		}



}

	public void ActBike(){

		arrow=GameObject.Find ("BikeUp").gameObject;


	}





}
