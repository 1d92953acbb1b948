/*
 * Runs a 40-second round countdown on this object's Text and ends the round when the countdown
 * reaches zero or when S is held. Ending destroys Target-tagged objects with their roots and
 * one-second Det effects, removes Bullet-tagged objects, sets Manager.Complete_flag to 1, shows
 * the score and disables the two shooter components. Because the whole per-frame block is gated on
 * Complete_flag being 0, the teardown runs once. After that, Space loads the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*タイムカウント
 */
public class TimeCount : MonoBehaviour {
	float timer;
	float set_time;
	float start_time;

    public Text cleartext;

	// 最終試技レイキャストチェックオブジェクト
	public GameObject Shooter;
	public GameObject GeroShooter;
	public GameObject Restart_Button;
	public GameObject Title_Button;
	public GameObject End_Button;
	public GameObject PressEnter;
	public GameObject Det;
	int i;
	public Material balloon_ClearMaterial;
	// Use this for initialization
	void Start () {  
		timer = 0f;						
		// This is an absolute deadline rather than a duration; for example, starting at Time.time
		// 3.2 gives a deadline of 43.2.
		set_time = 40.0f + Time.time;	
	}
	
	// Update is called once per frame
	void Update () {
		if (Manager.Complete_flag == 0) {

			// Remaining seconds, shown with one decimal, so 12.34 displays as 12.3s.
			timer = set_time - Time.time;				
			GetComponent<Text> ().text = timer.ToString ("N1") + "s";		


			if (timer <= 0) {							
				// ゲーム終了
				if (Manager.Complete_flag == 0) {
					GameObject[] gameObjects1 = GameObject.FindGameObjectsWithTag ("Target");
					foreach(GameObject balloon in gameObjects1){
						GameObject go = Instantiate (Det.gameObject, balloon.GetComponent<Transform> ().position, Quaternion.identity);
						// Removing the root takes the balloon's whole hierarchy with it, and the
						// Det copy left at its position disappears after one second.
						Destroy (balloon.GetComponent<Transform>().root.gameObject);//balloonの親オブジェクト
						Destroy (balloon);
						Destroy (go.gameObject, 1.0f);
					}
					GameObject[] gameObjects2 = GameObject.FindGameObjectsWithTag ("Bullet");
					foreach(GameObject bullet in gameObjects2) {
						Destroy (bullet);
					}
				}

				// The label is pinned to 0.0s because timer may already be slightly negative.
				GetComponent<Text> ().text = "0.0s";
				// Once the flag is set, this block is skipped on later frames.
				Manager.Complete_flag = 1;
                cleartext.enabled = true;
				int score = Manager.destroy_count + text_killnum.miss_destroycount;
				cleartext.text = "Score:" + score;
				Shooter.GetComponent<MouseTgt> ().enabled = false;
				GeroShooter.GetComponent<MultiShooter> ().enabled = false;

				// With Demo_flag 0 the restart, title and end buttons appear; otherwise only the
				// press-Enter prompt appears.
				if (Manager.Demo_flag == 0) {
					Restart_Button.SetActive (true);
					Title_Button.SetActive (true);
					End_Button.SetActive (true);
				} else {
					PressEnter.SetActive (true);
				}

				Cursor.visible = true;
			}

			// This runs every frame during play and changes only the alpha of the shared balloon
			// material: 0.25 in debug mode and 0 otherwise.
			if (Manager.debug_mode == true) {
				// Major Debug
				balloon_ClearMaterial.color = new Color (balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0.25f);
			} else {
				// Debug End
				balloon_ClearMaterial.color = new Color (balloon_ClearMaterial.color.r, balloon_ClearMaterial.color.g, balloon_ClearMaterial.color.b, 0.0f);
			}

			// オペレーターサクセスメッセージ表示
			if (Input.GetKey (KeyCode.S)) {
				// ゲーム終了
				if (Manager.Complete_flag == 0) {
					GameObject[] gameObjects1 = GameObject.FindGameObjectsWithTag ("Target");
               
					foreach(GameObject balloon in gameObjects1){
						// The object named Sphere (1) survives the S shortcut, unlike on the
						// timeout path.
						if (balloon.name != "Sphere (1)") {
							GameObject go = Instantiate (Det.gameObject, balloon.GetComponent<Transform> ().position, Quaternion.identity);
							Destroy (balloon.GetComponent<Transform>().root.gameObject);//balloonの親オブジェクト
							Destroy (balloon);
							Destroy (go.gameObject, 1.0f);
						}
					}
					GameObject[] gameObjects2 = GameObject.FindGameObjectsWithTag ("Bullet");
					foreach(GameObject bullet in gameObjects2) {
						Destroy (bullet);
					}
				}

				GetComponent<Text> ().text = "0.0s";
				Manager.Complete_flag = 1;
				cleartext.enabled = true;
				// Misses count against the score, as on the timeout path.
				cleartext.text = "Score:" + (Manager.destroy_count + text_killnum.miss_destroycount);
				Shooter.GetComponent<MouseTgt> ().enabled = false;
				GeroShooter.GetComponent<MultiShooter> ().enabled = false;

				if (Manager.Demo_flag == 0) {
					Restart_Button.SetActive (true);
					Title_Button.SetActive (true);
					End_Button.SetActive (true);
				} else {
					PressEnter.SetActive (true);
				}

				Cursor.visible = true;
			}



		}

		// デモ再生を阻止
		if (Input.GetKeyDown (KeyCode.Space) && Manager.Complete_flag == 1) {
			// This fires only after the round has been completed by either path.
			SceneManager.LoadScene ("TitleScene");
		}
			
	}
}
