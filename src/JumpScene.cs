using UnityEngine;
using UnityEngine.UI;

public class JumpScene : MonoBehaviour {
	public int scene_index;
	// Use this for initialization
	void Start () {
		
        
    }
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Loads by build index, so scene_index must match the build settings order.
    /// </summary>
    public void ChangeScene(){
        print("SceneChange:"+ scene_index);
        Application.LoadLevel(scene_index);
    }
}
