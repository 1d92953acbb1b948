/*
 * Copies the checkbox state into the static SwichMode every physics step, so other scripts can
 * read it without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toggle_script : MonoBehaviour {

    //　Toggleクラスを使うのでusing UnityEngine.UI
    //　Toggle（チェックボックス）はインスペクタから設定
    public GameObject toggle;
    public static bool SwichMode;

    void FixedUpdate(){
        if(toggle.GetComponent<Toggle>().isOn == true){
            SwichMode = true;
        }
        else{
            SwichMode = false;
        }
       
    }
}
