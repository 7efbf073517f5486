/*
 * When this collider is clicked, spawns a particle from demo at the hit point, facing along the
 * surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour {

	public WFX_Demo demo;

	void OnMouseDown(){

		RaycastHit hit = new RaycastHit();

		if(GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999)){

			GameObject par = demo.spawnParticle();
			par.transform.position = hit.point;
			par.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
		}
    }
}
