/*
 * After one second of continuous hover, starts demo mode: it plays the sound, sets Demo_flag to 1
 * and loads EasyScene with a level picked at random. Pointer exit resets the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class eye_button_demo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
  
	private float timer;
	public bool start_flg;
	public AudioClip se;
	private GameObject Child;

	// Start is called before the first frame update
	void Start(){
		timer = 0;
		// Cleared whenever this object starts, so demo mode lasts only until this object is loaded
		// again.
		Manager.Demo_flag = 0;
	}

	void FixedUpdate () {
		if (start_flg == true) {
			timer += Time.deltaTime;
		} else if (start_flg == false) {
			timer = 0;
		}

		if (timer >= 1) {

			GetComponent<AudioSource> ().PlayOneShot (se);
			
			Manager.Demo_flag = 1;

			// Range(0,3) gives 0, 1 or 2 with equal odds; each maps to one level, and all three
			// load the same scene.
			int rand = Random.Range(0,3);
			if(rand == 0){
				Manager.Game_level = "Normal";
				UnityEngine.SceneManagement.SceneManager.LoadScene ("EasyScene");
			}
			if(rand == 1){
				Manager.Game_level = "Easy";
				UnityEngine.SceneManagement.SceneManager.LoadScene ("EasyScene");
			}
			if(rand == 2){
				Manager.Game_level = "Hard";
				UnityEngine.SceneManagement.SceneManager.LoadScene ("EasyScene");
			}
			
		}
	}

	//注1:ポインターが取得したgameObjectから離れた瞬間叩かれる
	public void OnPointerEnter(PointerEventData eventData) {
		start_flg = true;
		
	}
	public void OnPointerExit(PointerEventData eventData) {
		start_flg = false;
	}

}
