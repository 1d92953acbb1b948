using UnityEngine;

public class SceneMaster : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only for CharacterController movement; SceneChanger objects without a JumpScene are
	/// logged and ignored.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if (hit.gameObject.tag == "SceneChanger") {
			print ("SceneChanger_Detected");
			var sc = hit.transform.GetComponent<JumpScene>();
			if (sc != null)
			{
				sc.ChangeScene();
			}
		}
	}
}
