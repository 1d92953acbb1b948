/*
 * Steers the object toward the fixed point (0, 0, -9.6). Each physics step it turns to face that
 * point and moves forward at speed 3. A trigger contact with an object tagged NoBulletHit spawns
 * the Det effect, hides glow and missileobj, and destroys the effect after 2 seconds.
 */
using UnityEngine;

public class missile : MonoBehaviour {
    public GameObject Det;
    public GameObject glow;
    public GameObject missileobj;
    public GameObject target;
    int miss;
    int mis_count;
    float spd = 3;

    public static int Missile_flag = 0;

    Vector3 target_pos;

    void OnTriggerEnter(Collider other){
        if (other.gameObject.tag == "NoBulletHit")
        {
            GameObject effectPrefab = Instantiate(Det.gameObject, transform.position, Quaternion.identity);
            glow.gameObject.SetActive(false);
            missileobj.gameObject.SetActive(false);
            Destroy(effectPrefab.gameObject, 2.0f);
            mis_count = 1;
        }
    }

    void Start () {
        target_pos= new Vector3(0,0,-9.6f);
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        glow.SetActive(true);

    }

    void FixedUpdate()
    {
            transform.LookAt(target_pos);
            GetComponent<Rigidbody>().velocity = transform.forward * 1f * spd;
    }

}
