/*
 * Sets the red, green and blue of the BeamParam colour on the object named Shooter once at start.
 */
using UnityEngine;

public class GetUI : MonoBehaviour 
{

	void Start () 
	{

        BeamParam Beam = GameObject.Find("Shooter").GetComponent<BeamParam>();
        Beam.BeamColor.r = 1.1f;
        Beam.BeamColor.g = 0.1f;
        Beam.BeamColor.b = 0.1f;

    }
	
	void Update () 
	{
        BeamParam Beam = GameObject.Find("Shooter").GetComponent<BeamParam>();
    }
}
