using UnityEngine;

public class X_rot : MonoBehaviour
{
    public GameObject gameObject;
    public GameObject gameObject2;
    public float speed = 20f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Both turn speed degrees per second: the first about its Z axis, the second about Y in
        // the negative direction.
        gameObject.transform.Rotate(0.0f, 0.0f,
                                        speed * Time.deltaTime);
        gameObject2.transform.Rotate(0.0f, -speed * Time.deltaTime,
                                       0.0f);
    }
}
