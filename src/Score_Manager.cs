using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds shared lists in static fields, which keep their contents across scene loads until cleared.
/// </summary>
public class Score_Manager : MonoBehaviour {
	public static List<float>  score_distance = new List<float> ();
	public static List<Vector2>  lastpoints_target = new List<Vector2> ();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
