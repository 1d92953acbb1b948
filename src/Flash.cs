/*
 * Animates a one-shot flash: scale grows from zero toward MaxSize, eases toward half of it,
 * shrinks as NowAnm rises, and the object is destroyed once NowAnm exceeds 1.
 */
using UnityEngine;

public class Flash : MonoBehaviour {
	float NowAnm;
	float t;

	public float MaxSize = 1f;
	public float AnimationSpd = 0.1f;
    Light pl;
    // Use this for initialization
    void Start () {
		Vector3 init_size = new Vector3 (0, 0, 0);
		transform.localScale = init_size;

        pl = gameObject.GetComponent<Light>();
    }
	
	// Update is called once per frame
	void Update () {

		float size = Mathf.Lerp(0,MaxSize,Mathf.Min(t,1));
		// Lerp clamps its factor, so this stage has no effect until t passes 1.
		size = Mathf.Lerp(size,MaxSize/2,Mathf.Min(t - 1,1));
		size = Mathf.Lerp(size,0,NowAnm);
		t+=0.25f;
		Vector3 NowSize = new Vector3 (size, size, size);

		transform.localScale = NowSize;
        if (pl != null) { 
            pl.intensity = size * 0.1f;
        }
        NowAnm += AnimationSpd;
		
		if (NowAnm > 1f){
			Destroy (this.gameObject);
			}
	
	}
}
