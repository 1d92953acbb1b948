using UnityEngine;

public class GetColor_Particle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		ParticleSystem sparticlesystem = gameObject.GetComponent<ParticleSystem>();
		
		// Colour and size come from the root object's BeamParam, which must exist.
		sparticlesystem.startColor = transform.root.gameObject.GetComponent<BeamParam>().BeamColor;
		sparticlesystem.startSize *= transform.root.gameObject.GetComponent<BeamParam>().Scale;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
