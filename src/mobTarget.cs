/*
 * Picks a tower for this unit to attack and copies it to unitSC.target each frame. While there is
 * no target, Update starts the sortbydistance coroutine. It gathers towers closer than distance,
 * sorts them nearest first and picks one at random. When ralentisment is nonzero, only towers
 * whose unitSC ralentisment is lower are kept. A target that moves out of range is dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class mobTarget : MonoBehaviour
{
	public GameObject[] units;
	public GameObject[] targets;
	public float[] dist;
	public Transform target;
	public float distance;
	public float ralentisment;
	public int randTraget;

	public virtual IEnumerator sortbydistance ()
	{
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("tower");
		List<GameObject> inRange = new List<GameObject> ();
		for (int i = 0; i < towers.Length; i++) {
			// units and dist must hold at least as many entries as there are towers, and targets
			// as many as the in-range list.
			units[i] = towers[i];
			dist[i] = Vector3.Distance (units[i].transform.position, this.transform.position);
			if (dist[i] < distance) {
				if (ralentisment == 0) {
					inRange.Add (units[i]);
					inRange.Sort (Sorter);
				}
				else {
					if (((unitSC)units[i].GetComponent (typeof(unitSC))).ralentisment < ralentisment) {
						inRange.Add (units[i]);
						inRange.Sort (Sorter);
					}
				}
			}
			for (int j = 0; j < inRange.Count; j++) {
				targets[j] = inRange[j];
				randTraget = Random.Range (0, inRange.Count);
				if (targets[randTraget] != null) {
					target = targets[randTraget].transform;
				}
			}
		}
		yield return new WaitForSeconds (1);
	}

	public virtual int Sorter (GameObject A, GameObject B)
	{
		// Distances are measured from this unit, so Sort orders towers nearest first.
		return Vector3.Distance (A.transform.position, this.transform.position).CompareTo (Vector3.Distance (B.transform.position, this.transform.position));
	}

	public virtual void Update ()
	{
		((unitSC)this.GetComponent (typeof(unitSC))).target = target;
		if (GameObject.FindGameObjectsWithTag ("tower") != null) {
			if (!target) {
				StartCoroutine (sortbydistance ());
			}
			else {
				// Clearing the target lets the next frame start a new search.
				if (Vector3.Distance (target.position, this.transform.position) >= distance) {
					target = null;
				}
			}
		}
	}

	public virtual void Main ()
	{
	}
}
