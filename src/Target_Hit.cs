/*
 * Each physics step casts a ray from the main camera through the mouse position, up to 1000 units,
 * testing for a Target-tagged hit.
 */
using UnityEngine;

public class Target_Hit : MonoBehaviour {

	void FixedUpdate () {
		//着弾点
		Ray ray;
		RaycastHit hit;
		float rayDistance = 1000;
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit, rayDistance) && hit.collider.gameObject.tag == "Target") {
				GameObject target = hit.collider.gameObject;
			}
	}
}
