/*
 * Chooses one of three clips at start from the static Manager.Game_level string and plays it on
 * the attached AudioSource.
 */
using UnityEngine;

public class BGM : MonoBehaviour {
    public AudioClip Easy;
    public AudioClip Normal;
    public AudioClip Hard;
    // Use this for initialization
    void Start () {
        AudioSource audio = GetComponent<AudioSource>();
        // Any other level value matches no branch, so nothing is assigned or played here.
        if (Manager.Game_level == "Easy")
        {
            audio.clip = Easy;
            audio.Play();
        }
        else if(Manager.Game_level == "Normal")
        {
            audio.clip = Normal;
            audio.Play();
        }
        else if (Manager.Game_level == "Hard")
        {
            audio.clip = Hard;
            audio.Play();
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
