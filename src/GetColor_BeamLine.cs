using UnityEngine;

public class GetColor_BeamLine : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Settings come from the root object's BeamParam; if it is absent, BeamLine keeps its own
		// values.
		BeamParam beamparam = transform.root.gameObject.GetComponent<BeamParam>();
		if (beamparam == null) {
			return;
		}
		BeamLine beamline = gameObject.GetComponent<BeamLine>();
		beamline.BeamColor = beamparam.BeamColor;
		beamline.StartSize = beamparam.Scale * 0.5f;
		beamline.AnimationSpd = beamparam.AnimationSpd;
		beamline.MaxLength = beamparam.MaxLength;
		
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
