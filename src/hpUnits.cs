/*
 * Each frame, aims this object at the camera's height and depth while keeping its own x, using the
 * camera found by tag in Start.
 */
using UnityEngine;

[System.Serializable]
public class hpUnits : MonoBehaviour
{
	public GameObject cam;
	public hpUnits ()
	{
	}

	public virtual void Start ()
	{
		cam = GameObject.FindGameObjectWithTag ("MainCamera");
	}

	public virtual void Update ()
	{
		this.transform.LookAt (new Vector3 (this.transform.position.x, cam.transform.position.y, cam.transform.position.z));
	}

	public virtual void Main ()
	{
	}
}
