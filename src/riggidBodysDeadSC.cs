/*
 * Once the body has fully stopped, it is put to sleep, sunk slowly and scheduled for removal after
 * five seconds; anything below y = -1 is removed at once.
 */
using UnityEngine;

[System.Serializable]
public class riggidBodysDeadSC : MonoBehaviour
{
void Start () {

}

void Update () 
{
	// Magnitudes are never negative, so this fires only at exactly zero motion.
	if(rigidbody.angularVelocity.magnitude <= 0 && rigidbody.velocity.magnitude <= 0)
		{
		rigidbody.Sleep();
		Vector3 position = transform.position;
		position.y -= 0.02f  *  Time.deltaTime;
		transform.position = position;
		Destroy(gameObject,5);
		}
		if(transform.position.y < -1)
				Destroy(gameObject);

}
}
