using UnityEngine;

public class RandomRotate : MonoBehaviour {
	float rot;
	float add_rot;
	// Use this for initialization
	void Start () {
		rot = Random.value * 360f;
		add_rot = Random.Range (720f, 3600f);
	}
	
	// Update is called once per frame
	void Update () {
		// The per-frame rotation itself grows by add_rot each frame, starting from a random angle.
		transform.Rotate(0,0,rot);
		rot += add_rot;
	}
}
