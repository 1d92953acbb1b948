/*
 * Spins the propeller and drives the plane forward every physics step, removing the plane as soon
 * as its x position goes past ±60.
 */
using UnityEngine;

public class AddF_plane_left : MonoBehaviour {
    public GameObject propera;

    void FixedUpdate () {
        //飛行機のプロペラ回転　6
        //飛行機の前進スピード
        propera.transform.Rotate(0,6,0);
        GetComponent<Rigidbody> ().AddForce (transform.forward * 1.5f);

        //一定の範囲内外に出たらオブジェクト削除
        if(transform.position.x < -60 || transform.position.x > 60){
            Destroy(this.gameObject);   
        }
    }


}
