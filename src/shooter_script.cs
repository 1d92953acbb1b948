/*
 * Moves this object forward 0.1 units per physics step until a random deadline 5 to 7 s away.
 * After that it turns gradually toward a fixed point and fires a missile instance at it, first 5 s
 * after the deadline and then every 5 s. The object destroys itself once its x leaves the range
 * -40 to 40.
 */
using UnityEngine;

public class shooter_script : MonoBehaviour
{
    float timer;
    float set_time;
    float start_time;
    float timer2;
    float set_time2;
    private Vector3 target_pos;
    private bool shootflag;

	public GameObject misile;
    GameObject target_create;
    Quaternion startpos;

    // Use this for initialization
    void Start()
    {
        timer = 0f;
        timer2 = 0f;
        shootflag = false;
        set_time = Random.Range(5f, 7f) + Time.time;
        // The first shot is due 5 s after movement stops.
        set_time2 = set_time + 5f;
        // The fixed aim point for both the turn and the missiles.
        target_pos = new Vector3(0.0f, 0.0f, -9.6f);
        startpos = this.transform.rotation;
    }

    void FixedUpdate()
    {
        timer = set_time - Time.time;
        if (timer <= 0)
        {
            // Each step covers 5% of the remaining rotation, which eases the turn toward the aim
            // point.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(target_pos - this.transform.position), 0.05f);

            timer2 = set_time2 - Time.time;
            if (shootflag == false&& timer2 < 0)
            {
                target_create = Instantiate(misile);
                target_create.SetActive(true);
				target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
                target_create.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
                target_create.transform.LookAt(target_pos);
                shootflag = true;
            }

            // This is true only in the step that just fired, so it clears at once and restarts the
            // 5 s interval from the shot.
            if (shootflag == true)
            {
                shootflag = false;
                set_time2 = 5.0f + Time.time;
            }
        }

        else
        {
            this.transform.position = this.transform.position + (this.transform.forward * 0.1f);
        }

        if (this.transform.position.x < -40.0f || this.transform.position.x > 40.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
