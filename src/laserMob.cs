/*
 * While its trigger overlaps a "tower", this projectile subtracts mobSC.attackDmg from that
 * tower's towerSC hp and then deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class laserMob : MonoBehaviour
{
	public unitSC mobSC;
	public laserMob ()
	{
	}

	public virtual void Start ()
	{
	}

	public virtual void OnTriggerStay (Collider other)
	{
		if (other.collider.tag == "tower") {
			((towerSC)other.GetComponent (typeof(towerSC))).hp = ((towerSC)other.GetComponent (typeof(towerSC))).hp - this.mobSC.attackDmg;
			this.gameObject.active = false;
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
