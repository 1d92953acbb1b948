/*
 * Leaves the title screen: MainScene loads on any frame with a left mouse press, a held Space key
 * or a press of the joystick input button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour {


    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("MainScene");
        }

        if (Input.GetKey(KeyCode.Space))
        {
            SceneManager.LoadScene("MainScene");
        }

        if (Input.GetButtonDown("joystick"))
        {

            SceneManager.LoadScene("MainScene");
        }

    }
}
