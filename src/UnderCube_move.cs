using UnityEngine;

public class UnderCube_move : MonoBehaviour
{
    private GameObject selectedObject;

    // Start is called before the first frame update
    void Start()
    {
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
                // Each physics step casts from the pointer into the scene, up to 1000 units.
                Ray ray;               // 光線のクラス
                RaycastHit hit;        // 当たったオブジェクト情報
                float maxDistance = 1000; // 光線の距離
         
                // マウスカーソルがある場所からカメラ位置への光線をRayに入れます
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
         
                // 光線を投射し、「当たったオブジェクト情報」が、引数hitに入ります
                if (Physics.Raycast(ray, out hit, maxDistance)) {
                    // 「Cube」というタグのオブジェクトが対象
                    if (hit.collider.gameObject.tag == "Cube"){
                        selectedObject = hit.collider.gameObject;
                        // Only bodies with gravity enabled are pushed.
                        if (hit.rigidbody.useGravity == true){
                            // 所定の力を与えてオブジェクトを浮かせる
                            if(selectedObject.GetComponent<Rigidbody>().position.y <= 0.85f){
                                // VelocityChange adds 1.5 upward speed regardless of mass. The y ≤
                                // 0.85 check stops further pushes once the cube is lifted.
                                selectedObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 1.5f, 0), ForceMode.VelocityChange);
                            }
                        }

                    }

                }
    }
}
