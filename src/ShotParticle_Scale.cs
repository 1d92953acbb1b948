using UnityEngine;

public class ShotParticle_Scale : MonoBehaviour {
	LineRenderer LR;
	float width;
	float length;
	float time;
	
	Vector3 forwad;
	// Use this for initialization
	void Start () {
		LR = transform.GetComponent<LineRenderer>();
		width = 1f;
		length = 0f;
		time = 0;


		// Own forward in the parent's space is captured once; afterwards the line follows only the
		// parent's rotation and position.
		forwad = transform.localRotation * Vector3.forward;
		Quaternion rotate = transform.parent.rotation;
		Vector3 ShootVec = rotate * forwad;
		LR.SetPosition(0,transform.parent.position);
		LR.SetPosition(1,transform.parent.position + ShootVec * transform.parent.localScale.z * length);
		
		LR.SetWidth(transform.parent.localScale.x * width,transform.parent.localScale.x * width);
	
	}
	
	// Update is called once per frame
	void Update () {

		Quaternion rotate = transform.parent.rotation;
		Vector3 ShootVec = rotate * forwad;
		LR.SetPosition(0,transform.parent.position);
		LR.SetPosition(1,transform.parent.position + ShootVec * transform.parent.localScale.z * length);

		LR.SetWidth(transform.parent.localScale.x * width,transform.parent.localScale.x * width);

		// time rises 1/20 per frame, so width reaches 0 by frame 20; length grows 0.1125 per
		// frame, 2.25 units by then, times the parent's z scale.
		width = Mathf.Lerp(width,0,time * time);
		length += 0.1125f;
		time += 1f / 20f;
	}
}
