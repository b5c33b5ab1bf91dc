/*
 * Drives this object's NavMeshAgent toward target every frame. target starts at the spawn
 * position, so the agent stays put until cameraSC writes a clicked point.
 */
using UnityEngine;

[System.Serializable]
public class mobSC : MonoBehaviour
{
	public int hp;
	public int hpMax;
	public string armorType;
	public float armor;
	public float armorStart;
	public float speed;
	public float speedMax;
	public float accel;
	public Vector3 target;
	public UnityEngine.NavMeshAgent agent;

	public virtual void Start ()
	{
		target = this.transform.position;
		agent = this.GetComponent<UnityEngine.NavMeshAgent> ();
	}

	public virtual void Update ()
	{
		agent.SetDestination (target);
	}

	public virtual void Main ()
	{
	}
}
