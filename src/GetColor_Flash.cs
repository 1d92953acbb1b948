using UnityEngine;

public class GetColor_Flash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		BeamParam beamparam = transform.root.gameObject.GetComponent<BeamParam> ();

		SpriteRenderer spriterenderer = gameObject.GetComponent<SpriteRenderer> ();
		spriterenderer.color = beamparam.BeamColor;	

		Light _light = gameObject.GetComponent<Light>();
		_light.color = beamparam.BeamColor;	
        // Range scales the prefab's own value, so Scale 1 leaves it unchanged.
        _light.range *= beamparam.Scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
