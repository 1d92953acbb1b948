/*
 * Keeps game-wide state in static fields that other scripts read and write across scene loads, and
 * maps keys to quitting, returning to the title, reloading and starting a level. Start clears the
 * run counters and flags. Update checks every shortcut each frame. The level keys set Game_level
 * and Demo_flag before loading, so those values are in place when the next scene starts. Quitting
 * first closes the serial port shared through SerialManage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour {

    public static int destroy_count;
    public static int target_count;
    /// <summary>
    /// The MouseHit scripts set this to 1 once every counted block is cleared, and Start puts it
    /// back to 0.
    /// </summary>
    public static int Complete_flag = 0;
    public static string Game_level;
    public static int Demo_flag;
    public static bool debug_mode;
    void Start()
    {
        debug_mode = false;
        Cursor.visible = true;
        
        Complete_flag = 0;
        destroy_count =0;
        target_count =0;

    }

    void Update()
    {
        // Escape and E do the same thing. The shared port is closed and disposed only if one was
        // created, and then the application quits.
        if (Input.GetKeyDown(KeyCode.Escape)){

            if(SerialManage.Decport != null)
            {
                SerialManage.Decport.Close();
                SerialManage.Decport.Dispose();
            }

            Application.Quit();

        }

        if (Input.GetKeyDown(KeyCode.E)){

            if (SerialManage.Decport != null)
            {
                SerialManage.Decport.Close();
                SerialManage.Decport.Dispose();
            }

            Application.Quit();
        }


        if (Input.GetKeyDown(KeyCode.H)){
            Demo_flag = 0;
            SceneManager.LoadScene("TitleScene");
        }
            
        if (Input.GetKeyDown(KeyCode.T)){
            Demo_flag = 0;
            SceneManager.LoadScene("TitleScene");

        }

        // Reloads whichever scene is active, which reruns the Start of the scripts in it.
        if (Input.GetKeyDown(KeyCode.R)){
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        // Keys 1 to 3 all load EasyScene, and only the Game_level string differs between them.
        if (Input.GetKeyDown(KeyCode.Alpha1)){
            Game_level = "Easy";
            Demo_flag = 0;
            SceneManager.LoadScene("EasyScene");
        }
            
        if (Input.GetKeyDown(KeyCode.Alpha2)){
            Game_level = "Normal";
            Demo_flag = 0;
            SceneManager.LoadScene("EasyScene");
        }
            
        if (Input.GetKeyDown(KeyCode.Alpha3)){
            Game_level = "Hard";
            Demo_flag = 0;
            SceneManager.LoadScene("EasyScene");
        }


        // In demo mode Demo_flag becomes 1 and the level is picked at random. For example, a rand
        // of 1 gives Easy.
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Demo_flag = 1;
            // The int overload of Range excludes the top, so rand is 0, 1 or 2, one per level.
            int rand = Random.Range(0, 3);
            if (rand == 0){
                Game_level = "Normal";
                SceneManager.LoadScene("EasyScene");
            }

            if (rand == 1) {
                Game_level = "Easy";
                SceneManager.LoadScene("EasyScene");
            }

            if (rand == 2) {
                Game_level = "Hard";
                SceneManager.LoadScene("EasyScene");
            }

        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            Game_level = "Assessment";
            Demo_flag = 0;
            SceneManager.LoadScene("AssessmentScene");
        }

        if (Input.GetKeyDown(KeyCode.M)){

            if (Cursor.visible == false){
                Cursor.visible = true;
            } else {
                Cursor.visible = false;
             }
        } 

        // D flips debug_mode and sets the cursor to match: shown while debug mode is on, hidden
        // when it goes off. This happens whatever the M toggle last did.
        if (Input.GetKeyDown(KeyCode.D)){

            if(debug_mode == false){
                debug_mode = true;
                Cursor.visible = true;
            } else {
                Cursor.visible = false;
                debug_mode = false;
            }
        }
        

    }

}
