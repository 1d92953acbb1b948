/*
 * Gives the bullet one small push along world z at start; on hitting anything not tagged Bullet it
 * passes "9" to SerialManage.Write and destroys itself.
 */
using UnityEngine;

public class BasicBullet : MonoBehaviour
{
	Vector3 Vec = new Vector3(0,0,50*0.000001f);

	void Start ()
	{
		GetComponent<Rigidbody>().AddForce(Vec);
	}
    
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag != "Bullet")
		{
			SerialManage.Write("9");
			Destroy(this.gameObject);
		}
	}
   
	void Update ()
	{
	}
}
