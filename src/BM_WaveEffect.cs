/*
 * Each frame reshapes the attached mesh into a ring: even vertices on an inner circle at height
 * zero, odd ones on an outer circle raised by Height.
 */
using UnityEngine;

public class BM_WaveEffect : MonoBehaviour {
	public float InSize;
	public float Height;
	public float OutSize = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Mesh mymesh = GetComponent<MeshFilter> ().mesh;

		Vector3[] vertices = mymesh.vertices;

		for (int i=0; i<vertices.Length; i=i+2){
			// The angle reaches 4π across the array, so the point pairs wrap the circle twice.
			float angle = (float)i / vertices.Length * 2*Mathf.PI*2;
			
			vertices[i].x = Mathf.Cos(angle) * Mathf.Lerp(0,OutSize,InSize);
			vertices[i].y = 0f;
			vertices[i].z = Mathf.Sin (angle) * Mathf.Lerp(0,OutSize,InSize);
			
			vertices[i+1].x = Mathf.Cos(angle) * OutSize;
			vertices[i+1].y = Height;
			vertices[i+1].z = Mathf.Sin (angle) * OutSize;
		}	
		mymesh.vertices = vertices;
	}
}
