/*
 * Handlers for UI buttons: restart by loading EasyScene, go to TitleScene, or quit. The last two
 * start the button sound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart_button : MonoBehaviour {
    public AudioClip SE;

    public void Restart(){
        SceneManager.LoadScene("EasyScene");
    }

    public void Title(){
        gameObject.GetComponent<AudioSource>().PlayOneShot(SE);
        SceneManager.LoadScene("TitleScene");
    }

    public void End(){
        gameObject.GetComponent<AudioSource>().PlayOneShot(SE);
        Application.Quit();
    }

}
