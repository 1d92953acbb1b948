using UnityEngine;
using UnityEngine.UI;

public class text_killnum : MonoBehaviour {
	public static int score;
	public static int miss_destroycount;
	// Use this for initialization
	void Start () {
		miss_destroycount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The score is recomputed every frame from both counters; Start resets only the miss
		// counter.
		score = Manager.destroy_count + miss_destroycount;
		GetComponent<Text> ().text = "Score:" + score.ToString ();
	}
}
