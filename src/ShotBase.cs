using UnityEngine;

public class ShotBase : MonoBehaviour
{
	/// <summary>
	/// Only a flag; nothing in this class reads or sets it.
	/// </summary>
	public bool bEnd;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
