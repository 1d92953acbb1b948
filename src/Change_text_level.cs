/*
 * Sets the level label once, at scene start, from shared Manager state: demo mode shows Demo, and
 * otherwise Easy, Normal and Hard each map to a stage name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Change_text_level : MonoBehaviour
{
    public Text level_text;

    // Start is called before the first frame update
    void Start()
    {
        if(Manager.Demo_flag == 0){
            // Any other level string, such as Assessment, leaves the label text untouched.
            if(Manager.Game_level == "Easy"){
                level_text.text = "Sky";
            }
            if(Manager.Game_level == "Normal"){
                level_text.text = "Dinosaur";
            }
            if(Manager.Game_level == "Hard"){
                level_text.text = "Invader";
            }
        }else{
            level_text.text = "Demo";
        }
    }
}
