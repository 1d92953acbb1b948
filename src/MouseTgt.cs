/*
 * Each physics step casts a ray from the main camera through the mouse, turns this object along
 * it, and drives a lock-on marker plus static lock state. A hit on a collider tagged Target moves
 * the marker there, stores the target and refreshes the timer. Any other outcome keeps the lock
 * for 0.3 s after the last such hit, then hides the marker and clears the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseTgt : MonoBehaviour {
    //----------------------------------------------
    // CrossHair
    //----------------------------------------------
    public GameObject lockon;
    /// <summary>
    /// locktime is the Time.time of the latest non-Target frame, while timer is the Time.time of
    /// the last Target hit.
    /// </summary>
    private float locktime;
    private float timer;
    /// <summary>
    /// Static, so all instances share one lock flag and target, and the last writer wins.
    /// </summary>
    public static bool lock_flag;
    public static GameObject target = null;
    
    public static GameObject lockon_gerobi = null;
        

    // Use this for initialization
    void Start () {
       
        locktime = 0.0f;  
        timer = 0.0f;
        lock_flag = false;
        lockon_gerobi = lockon;
    }
   
	// Update is called once per frame
	void FixedUpdate () {
        

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 dir = ray.direction.normalized;

        // The length 16 only picks a point on the ray, so the facing is the ray direction even
        // when nothing is hit.
        transform.LookAt(transform.position + dir * 16);
        RaycastHit hit;

        

        if (Physics.Raycast(ray, out hit, 1000))
        {

            if (hit.collider.tag == "Target")
            {
                
                lockon.SetActive(true);
                timer = Time.time;
                // GetComponentInParent checks the object itself first and every object has a
                // Transform, so this is the hit object's own position.
                lockon.transform.position = hit.collider.GetComponentInParent<Transform>().position;
                transform.LookAt(hit.collider.GetComponentInParent<Transform>().position);
                target = hit.collider.gameObject;
                lock_flag = true;
            }
            else
            {

                // Within 0.3 s of the last Target hit the lock holds; e.g. a hit at 5.0 keeps it
                // for a miss at 5.2 but clears it at 5.4.
                locktime = Time.time;
                if (locktime - timer > 0.3f)
                {
                    lockon.SetActive(false);
                    lock_flag = false;
                }
                else
                {
                    // In the scene named AssessmentScene the grace period neither sets the flag
                    // nor moves the marker.
                    if(SceneManager.GetActiveScene().name != "AssessmentScene")
                    { 
                    lock_flag = true;
                    if (lock_flag)
                    {
                        // If target is unset or its object destroyed, the exception is swallowed
                        // and the marker stays where it was.
                        try
                        {
                            lockon.transform.position = target.transform.position;
                            transform.LookAt(target.transform.position);
                        }
                        catch { }
                    }
                    }
                }
            }
            
        }
        else
        {
            // A ray that hits nothing within 1000 units gets the same grace handling as a
            // non-Target hit.
            locktime = Time.time;
            if (locktime - timer > 0.3f)
            {
                lockon.SetActive(false);
                lock_flag = false;
            }
            else
            {
                if (SceneManager.GetActiveScene().name != "AssessmentScene")
                {
                    lock_flag = true;
                    if (lock_flag)
                    {
                        try
                        {

                            lockon.transform.position = target.transform.position;
                            transform.LookAt(target.transform.position);
                        }
                        catch { }
                     }
                }
            }
        }

        
    }
}
