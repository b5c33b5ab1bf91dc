/*
 * Marks a path point with a small yellow gizmo sphere. When nextNP is set, Start stores the
 * distance to it.
 */
using UnityEngine;

[System.Serializable]
public class npSC : MonoBehaviour
{
	public Transform nextNP;
	public float distance;
	public npSC ()
	{
	}

	public virtual void Start ()
	{
		if (nextNP) {
			distance = Vector3.Distance (this.transform.position, nextNP.position);
		}
	}

	public virtual void OnDrawGizmos ()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (this.transform.position, 0.2f);
	}

	public virtual void Main ()
	{
	}
}
