/*
 * At scene start, sets the skybox and activates the stage that match Manager.Game_level; any other
 * value leaves both unchanged.
 */
using UnityEngine;

public class stege_create: MonoBehaviour {
    public Material skybox_easy;
	public Material skybox_normal;
	public Material skybox_hard;

	public GameObject stage_easy;
	public GameObject stage_normal;
	public GameObject stage_hard;

	// Use this for initialization
	void Start () {
		// The checks are separate ifs, but one string can match at most one of them.
		if (Manager.Game_level == "Easy") {
            RenderSettings.skybox = skybox_easy;
			stage_easy.SetActive (true);

		}
		if (Manager.Game_level == "Normal") {
            RenderSettings.skybox = skybox_normal;
			stage_normal.SetActive (true);
		}
		if (Manager.Game_level == "Hard") {
            RenderSettings.skybox = skybox_hard;
			stage_hard.SetActive (true);
		}
	}
}
