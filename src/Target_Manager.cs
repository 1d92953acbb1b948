/*
 * Holds per-target counters and a break time that spawners assign right after instantiating; Start
 * zeroes the click and break counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 移動ターゲット管理スクリプト
 */
public class Target_Manager : MonoBehaviour {
	public float target_BreakCount;
	public float target_BreakTime;
	int rand;
	public int click_count;
	public float distance_sum;
	public float distance_count;
	// Use this for initialization
	void Start () {
		click_count = 0;
		target_BreakCount = 0;
}
}
