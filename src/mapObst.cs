/*
 * Draws a flat yellow wire box, x by z units, at this object's position as an editor gizmo.
 */
using UnityEngine;

[System.Serializable]
public class mapObst : MonoBehaviour
{
	public int z;
	public int x;

	public virtual void Start ()
	{
	}

	public virtual void OnDrawGizmos ()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube (this.transform.position, new Vector3 (x, 0, z));
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
