/*
 * Destroys its own GameObject DestroyTime seconds after it starts, two by default.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	public float DestroyTime = 2.0f;

	void Start () {
		Destroy (this.gameObject, DestroyTime);
	}

	void Update () {

	}
}
