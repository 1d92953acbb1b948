/*
 * Spawns moving targets on a timer, choosing prefabs, spawn ranges and headings from
 * Manager.Game_level. Start schedules the first spawn 10 s after scene start. When the deadline
 * has passed, each Update instantiates one or two targets, sets their Target_Manager break time to
 * 0.5 and, on most paths, schedules the next deadline. An unrecognised level spawns nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class movetarget_create : MonoBehaviour {
	public GameObject plane_right;
	public GameObject plane_left;
	public GameObject putera_left;

	public GameObject normal_right;
	public GameObject normal_left;

	public GameObject hard_right;
	public GameObject hard_left;
	GameObject target_create;	
	float timer;				
	float set_time;				
	float start_time;			

	/// <summary>
	/// Holds the integer roll 0 or 1 that picks the side or branch.
	/// </summary>
	float pos_rand;
	float posX_rand;
	float posY_rand;
	float posZ_rand;
	// Use this for initialization
	void Start () {
		timer = 0f;							
		set_time = 10.0f + Time.time;		
	}
	
	// Update is called once per frame
	void Update () {
		timer = set_time - Time.time;

		if (timer <= 0) {
			// With int arguments the upper bound is exclusive, so this yields only 0 or 1.
			pos_rand = Random.Range (0, 2);

			if (Manager.Game_level == "Easy") {
				// In Easy, a roll of 1 spawns nothing and leaves the deadline in the past, so the
				// roll repeats on the next frame.
				if(pos_rand == 0){
					//右に動かすものが早くなる
					if(Random.Range(0,2) == 1){
						target_create = Instantiate(plane_right);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (-10.0f, 40.0f);
						posY_rand = Random.Range (-15.0f, 10.0f);
						// Right-moving targets start on the far left, with x between -60 and -50.
						posX_rand = Random.Range (-60.0f, -50.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						// Aiming at the target's own height keeps the heading level, pointed near
						// x 0 and z between -2 and 16.
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 1.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}
					else{//左に動かすもの
						target_create = Instantiate(plane_left);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (-10.0f, 40.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						// Left-moving targets start on the far right, with x between 50 and 60.
						posX_rand = Random.Range (50.0f, 60.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 1.0f), target_create.transform.position.y, Random.Range (-2.0f, 8.0f)));
					}
					// Int arguments give 3 or 4, so the next Easy spawn comes 3 or 4 s later.
					set_time = Random.Range (3, 5) + Time.time;	
				}

			} else if (Manager.Game_level == "Normal") {

				if(pos_rand == 0){
					//右に動かすものが早くなる
					if(Random.Range(0,2) == 1){
						target_create = Instantiate(normal_right);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (3.0f, 25.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						posX_rand = Random.Range (-50.0f, -60.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 1.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}
					else{//左に動かすもの
						target_create = Instantiate(putera_left);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (-10.0f, 15.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						posX_rand = Random.Range (-60.0f, -50.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 1.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}

					// This second independent 50% roll may add a distant target at z 80 to 90, so
					// Normal can spawn two targets at once.
					if(Random.Range(0,2) == 1){
						target_create = Instantiate(normal_right);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (80.0f, 90.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						posX_rand = Random.Range (-30.0f, 30.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 1.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}
				} else {
					//右に動かすものが早くなる
					if(Random.Range(0,2) == 1){
						target_create = Instantiate(normal_left);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						// In this branch both prefabs start on the right side, with x between 30
						// and 35.
						posZ_rand = Random.Range (-20.0f, 20.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						posX_rand = Random.Range (30.0f, 35.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						// The aim x widens to between -1 and 10.
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 10.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}
					else{//左に動かすもの
						target_create = Instantiate(putera_left);
						target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
						posZ_rand = Random.Range (-20.0f, 20.0f);
						posY_rand = Random.Range (1.0f, 2.3f);
						posX_rand = Random.Range (30.0f, 35.0f);
						target_create.transform.position = new Vector3 (posX_rand, posY_rand, posZ_rand);
						target_create.transform.LookAt (new Vector3 (Random.Range (-1.0f, 10.0f), target_create.transform.position.y, Random.Range (-2.0f, 16.0f)));
					}
				}
					
				// Unlike Easy, Normal always resets the deadline, whichever branch ran.
				set_time = Random.Range (3, 5) + Time.time;
			} else if (Manager.Game_level == "Hard") {
				if(pos_rand == 0){//無限に変わらないが・・・
					target_create = Instantiate(hard_right);
					target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
					posZ_rand = Random.Range (0.0f, 5.0f);
					posY_rand = Random.Range (0.0f, 5.0f);
					// Hard keeps the prefab's own x and z placement, adding 0 to 5 to z and
					// replacing y with a value from 0 to 5.
					target_create.transform.position = new Vector3 (target_create.transform.position.x , posY_rand, target_create.transform.position.z + posZ_rand);

				} else{
					target_create = Instantiate(hard_left);
					target_create.GetComponent<Target_Manager> ().target_BreakTime = 0.5f;
					posZ_rand = Random.Range (0.0f, 5.0f);
					posY_rand = Random.Range (0.0f, 5.0f);
					target_create.transform.position = new Vector3 (target_create.transform.position.x , posY_rand, target_create.transform.position.z + posZ_rand);
				}
				// Range(4, 5) with ints always returns 4, so Hard spawns exactly every 4 s.
				set_time = Random.Range (4, 5) + Time.time;	
			}
		}

	}
}
