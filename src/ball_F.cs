/*
 * Launches a ball at Start and ends it as a miss once it leaves the play area. Start turns the
 * ball toward (0, 2 to 5, 5.46) and applies a force of 120 along this object's forward axis. On
 * Easy the collider turns on only inside an inner window, while other levels turn it on every
 * step. Leaving the outer window destroys this object and updates the shared counters.
 */
using UnityEngine;

public class ball_F : MonoBehaviour
{
    public GameObject ball;

    private float moveX_rand;
    private float moveY_rand;

    private int rand;

    // Start is called before the first frame update
    void Start()
    {
        moveX_rand = 0f;
        // Only the aim height varies, between 2 and 5; the x and z of the aim point are fixed.
        moveY_rand = Random.Range(2f,5f);
        
        if(Manager.Game_level == "Easy"){
            ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f));
            ball.GetComponent<Rigidbody>().AddForce(transform.forward * 120);
        }
        else{
            rand = Random.Range(0,2);
            if(rand == 0){
                ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f));
                ball.GetComponent<Rigidbody>().AddForce(transform.forward * 120);
            }
            else{
                ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f));
                ball.GetComponent<Rigidbody>().AddForce(transform.forward * 120);
            }
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Manager.Game_level == "Easy"){
            // Inner window is x -16 to 16 and y -8 to 6. A ball at (17, 0) has no active collider
            // yet, while at (15, 0) it gets one and keeps it.
            if (ball.transform.position.x <= 16.0f){
                if (ball.transform.position.x >= -16.0f){
                    if (ball.transform.position.y <= 6.0f){
                        if (ball.transform.position.y >= -8.0f){
                            SphereCollider spherecollider = ball.GetComponent<SphereCollider>();
                            spherecollider.enabled = true;
                        }
                    }
                }
            }
            // Outer window is x ±19 and y -13 to 10 on Easy; other levels allow y up to 12.
            if (ball.transform.position.x <= 19.0f && ball.transform.position.x >= -19.0f && ball.transform.position.y <= 10.0f && ball.transform.position.y >= -13.0f){
                
            }else{
                Destroy(this.gameObject);
                // Destroy waits for the frame's end; disabled, a second physics step in the same
                // frame does not count the miss again.
                enabled = false;
                Manager.destroy_count += 1;
                // Undoes the 2 that Create_Target adds per spawn, letting spawning resume under
                // its cap.
                Manager.target_count -= 2;
                text_killnum.miss_destroycount -= 1;
            }
        }else{
            SphereCollider spherecollider = ball.GetComponent<SphereCollider>();
            spherecollider.enabled = true;
            if (ball.transform.position.x <= 19.0f && ball.transform.position.x >= -19.0f && ball.transform.position.y <= 12.0f && ball.transform.position.y >= -13.0f){
                
            }else{
                Destroy(this.gameObject);
                enabled = false;
                Manager.destroy_count += 1;
                Manager.target_count -= 2;
                text_killnum.miss_destroycount -= 1;
            }
        }

    }
}
