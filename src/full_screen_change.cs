/*
 * Switches to full-screen mode on start if it is not already on.
 */
using UnityEngine;

public class full_screen_change : MonoBehaviour
{

    
    void Start()
    {
        if (Screen.fullScreen == false)
        {
            Screen.fullScreen = true;
        }
    }

}
