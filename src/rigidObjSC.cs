/*
 * When dead is set, each part in partis is made physical, pushed along this object's forward
 * direction with a force of 150, given a random spin and detached, and the parent object is then
 * destroyed.
 */
using UnityEngine;

[System.Serializable]
public class rigidObjSC : MonoBehaviour
{
public bool dead = false;
public GameObject[] partis;
void Start () 
{
	
}

void Update ()
{
	if(dead)
		{
			for(int i = 0; i < partis.Length; i++)
			{		
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			partis[i].rigidbody.isKinematic = false; 
			partis[i].rigidbody.AddForce(forward.x*150, forward.y*150, forward.z*150);
			partis[i].rigidbody.angularVelocity = new Vector3(Random.Range(-5,5),Random.Range(-10,10),Random.Range(-10,10));
			// Detaching keeps the parts alive; Destroy takes effect only after the frame, so the
			// loop still reaches every part.
			partis[i].transform.parent = null;
			Destroy(gameObject);
			}
		}
}
}
