/*
 * Removes its object on the first frame its rigidbody both detects collisions and is not
 * kinematic.
 */
using UnityEngine;

[System.Serializable]
public class rigidCillisionSC : MonoBehaviour
{
void Start () 
{

}

void Update () 
{
	if(rigidbody.detectCollisions && !rigidbody.isKinematic)
		Destroy(gameObject);

}
}
