using UnityEngine;

/// <summary>
/// Orbits target around this object's own local up axis, turning speed degrees per second
/// regardless of frame rate.
/// </summary>
public class target_rotate : MonoBehaviour
{

    /// <summary>
    /// Must be assigned in the inspector; Update reads its position every frame.
    /// </summary>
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
        //頭上をローカルなY軸と捉え、その方向を変数axisに格納する
        Vector3 axis = transform.TransformDirection(Vector3.up);
        
        // 対象のオブジェクトを中心に回転する
        transform.RotateAround(target.position, axis, speed * Time.deltaTime);
    }
}
