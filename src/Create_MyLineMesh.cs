/*
 * Builds at start a flat strip one unit wide along +Z from SplitMesh quads and assigns it as the
 * MeshFilter's shared mesh.
 */
using UnityEngine;

public class Create_MyLineMesh : MonoBehaviour {
	Mesh mesh;

	public int SplitMesh = 1;
	
	// Use this for initialization
    void Start () {
		mesh = new Mesh ();

		Vector3[] vertices = new Vector3[SplitMesh*4];

		Vector2[] uv = new Vector2[SplitMesh*4];

		int[] triangles = new int[6 * SplitMesh];

		// Rows sit at z = i/2 with U = row/SplitMesh; with SplitMesh 2, rows 0..3 exist but
		// triangles use only rows 0..2 (U 0, 0.5, 1).
		for (int i=0; i<SplitMesh*4; i=i+2) {
			vertices[i] = new Vector3(-0.5f,0,i/2);
			vertices[i+1] = new Vector3(0.5f,0,i/2);
			uv[i] = new Vector2(i/2 / (float)SplitMesh,0);
			uv[i+1] = new Vector2(i/2 / (float)SplitMesh,1);
		}

		int tmp = 0;

		int i_tmp = 0;
		while(tmp < SplitMesh * 2 * 3){
			// Each quad joins row r to row r+2 as triangles (r, r+2, r+1) and (r+2, r+3, r+1).
			triangles[tmp] = i_tmp;
			triangles[tmp+1] = 2+i_tmp;
			triangles[tmp+2] = 1+i_tmp;
			triangles[tmp+3] = 2+i_tmp;
			triangles[tmp+4] = 3+i_tmp;
			triangles[tmp+5] = 1+i_tmp;
			tmp = tmp + 6;
			i_tmp = i_tmp + 2;
		}

		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;

		GetComponent<MeshFilter>().sharedMesh = mesh;
		GetComponent<MeshFilter> ().sharedMesh.name = "MyLineMesh";
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
