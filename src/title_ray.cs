using UnityEngine;
using UnityEngine.EventSystems;

public class title_ray : MonoBehaviour, IPointerEnterHandler
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only logs. There is no exit handler or gaze timer, so entering never triggers anything.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("The cursor entered the selectable UI element.");
    }
}
