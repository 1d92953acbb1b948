/*
 * Opens the SwitchBox singleton at start if it reports a connection. While it is open, every frame
 * sets its output switch on and then off. It is closed when this object is destroyed.
 */
using UnityEngine;
using miyasuku;

public class SwitchBoxUsage : MonoBehaviour
{

    void Start()
    {

        try
        {
            if (SwitchBox.Instance.IsConnected())
                SwitchBox.Instance.Open();
        }
        catch (System.Exception)
        {

        }
        


    }


    void Update()
    {
		
		if (SwitchBox.Instance.IsOpened)
		{
			SwitchBox.Instance.SetOutputSwitchState(true);
			SwitchBox.Instance.SetOutputSwitchState(false);
		}
	}

    void OnDestroy()
    {
        SwitchBox.Instance.Close();
    }
}
