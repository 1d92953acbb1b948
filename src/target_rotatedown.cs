using UnityEngine;

/// <summary>
/// Same orbit as target_rotate but about the local down axis, so it circles the opposite way.
/// </summary>
public class target_rotatedown : MonoBehaviour
{

    public Transform target;
    public float speed = 10.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //変数axisに、自オブジェクトのローカルなYaxis情報を格納する
        //足元をローカルなY軸と捉え、その方向を変数axisに格納する
        Vector3 axis = transform.TransformDirection(Vector3.down);
        
        // 対象のオブジェクトを中心に回転する
        transform.RotateAround(target.position, axis, speed * Time.deltaTime);
    }
}
