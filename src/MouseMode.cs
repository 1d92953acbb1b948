using UnityEngine;

public class MouseMode : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Hides the system cursor so only the drawn gaze markers are visible.
        Cursor.visible = false;

    }
}
