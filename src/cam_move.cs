/*
 * Sets up the arena for the chosen level and, outside Easy and Normal, steers the camera with the
 * pointer every physics step. Any level other than Easy hides the five walls at Start.
 */
using UnityEngine;

public class cam_move : MonoBehaviour
{
    

    Vector3 f;
    float timer;
    float set_time;
    float start_time;

    public GameObject wall1;
    public GameObject wall2;
    public GameObject wall3;
    public GameObject wall4;
    public GameObject wall5;

    private float d;
    Vector3 nowPos;
    /// <summary>
    /// Dead-zone radius in pixels around the screen centre; the pointer must be farther out than
    /// this before the camera turns.
    /// </summary>
    float r = 150;
    Vector3 pos = Vector3.zero;
    Vector2 mouse = Vector2.zero;
    [SerializeField]
    private float spinSpeed = 1;

    // Start is called before the first frame update
    void Start()
    {
        f = new Vector3(0, 0.01f, 0);
        
        
        timer = 0;
        set_time = 1.0f + Time.time;

        if(Manager.Game_level == "Easy"){

        }else{
            wall1.SetActive(false);
            wall2.SetActive(false);
            wall3.SetActive(false);
            wall4.SetActive(false);
            wall5.SetActive(false);
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        timer = set_time - Time.time;

        if(Manager.Game_level == "Easy"){

        }else{
            if(Manager.Game_level == "Normal"){

            }else{
                // Pixel distance from the screen centre to the pointer. Screen.width / 2 is
                // integer division, so an odd width rounds down.
                d = Mathf.Sqrt((Screen.width / 2 - Input.mousePosition.x) *
                     (Screen.width / 2 - Input.mousePosition.x) +
                                (Screen.height / 2 - Input.mousePosition.y) * 
                                (Screen.height / 2 - Input.mousePosition.y));
                if(d > r)
                {
                    // The turn is 0.001 degrees per pixel of offset, toward the pointer. For
                    // example, on a 1920 by 1080 screen with the pointer at (1260, 540), d is 300,
                    // f is (0, -0.3, 0) and yaw grows by 0.3 degrees.
                    f = new Vector3(-1 * (Screen.height / 2 - Input.mousePosition.y) * 0.001f,
                     (Screen.width / 2 - Input.mousePosition.x) * 0.001f ,0);
                        transform.eulerAngles+=new Vector3 (-f.x, -f.y, 0);
                }
            }
        }
        

        if(timer < 0){
            if(Manager.Game_level == "Easy"){
                
            }else{
                if(Manager.Game_level == "Normal"){
                
                }else{
                    if(Manager.Game_level == "Hard"){
                
                    }
                }
            }

        }

    }
}
