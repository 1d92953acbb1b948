using UnityEngine;
using UnityEngine.UI;

public class Terafin_f : MonoBehaviour {

    // Use this for initialization
    void Start () {

	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		// Force is added every physics step, so speed keeps rising until the 50-unit bound destroys
		// the object.
		GetComponent<Rigidbody> ().AddForce (this.transform.forward * 0.6f);

		if (this.transform.position.x < -50.0f || this.transform.position.x > 50.0f) {
			Destroy (this.gameObject);
		}
	}
}
