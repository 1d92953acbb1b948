/*
 * Returns to the title by dwell: pointer enter starts a timer fed by each physics step, and
 * pointer exit zeroes it. At one second the sound plays and TitleScene loads, with the level and
 * demo flag left untouched.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class eye_button_title : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
  
	private float timer;
	public bool start_flg;
	public AudioClip se;
	private GameObject Child;

	// Start is called before the first frame update
	void Start(){
		timer = 0;
	}

	void FixedUpdate () {
		if (start_flg == true) {
			timer += Time.deltaTime;
		} else if (start_flg == false) {
			timer = 0;
		}

		if (timer >= 1) {
			GetComponent<AudioSource> ().PlayOneShot (se);
			UnityEngine.SceneManagement.SceneManager.LoadScene ("TitleScene");
		}
		
	}

	//注1:ポインターが取得したgameObjectから離れた瞬間叩かれる
	public void OnPointerEnter(PointerEventData eventData) {
		start_flg = true;
		Debug.Log("The cursor entered the selectable UI element.");
	}
	public void OnPointerExit(PointerEventData eventData) {
		start_flg = false;
	}

}
