/*
 * Destroys this trigger's parent object 2 s after a Player-tagged collider enters, and sets the
 * static DestCar flag.
 */
using UnityEngine;

public class destroyParent : MonoBehaviour {


	public static bool DestCar = false;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player") {

			DestCar = true;

			Destroy(transform.parent.gameObject,2f);

		}

	}
	
}
