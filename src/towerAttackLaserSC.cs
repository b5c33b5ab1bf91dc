/*
 * Laser hit volume: a unit inside it takes the tower's damage for the current level and damage
 * type, and the laser object then deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class towerAttackLaserSC : MonoBehaviour
{
public towerSC towerScript;
void Start () 
{

}


void OnTriggerStay (Collider other) 
{
		if(other.collider.tag == "unit")
		{
		// The damage is truncated to an int, so 12.9 becomes 12.
		other.GetComponent<unitSC>().dmgCalcul((int)towerScript.dmg[towerScript.lvl],towerScript.dmgType);
		gameObject.active = false;		
		}
}

void Update ()
{

}
}
