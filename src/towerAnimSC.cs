/*
 * Queues the stand animation on this object and on toweObj2 whenever neither stand nor attack is
 * playing here while the tower is built and not being sold. While the tower is being sold, it
 * eases this object's height toward the tower object's height.
 */
using UnityEngine;

[System.Serializable]
public class towerAnimSC : MonoBehaviour
{
public towerSC towerScript;
public GameObject toweObj2;
void Start ()
{

}

void Update ()
{
	if(!animation.IsPlaying("stand") && !animation.IsPlaying("attack") && towerScript.build && !towerScript.sell)
		{
		animation.CrossFadeQueued("stand");
		toweObj2.GetComponent<Animation>().CrossFadeQueued("stand");
		}
		if(towerScript.sell)
			{
				Vector3 position = transform.position;
				// Lerp with 3*deltaTime closes about that fraction of the remaining gap each
				// frame, so the height approaches without a fixed end time.
				position.y = Mathf.Lerp(transform.position.y,towerScript.tower.transform.position.y,3*Time.deltaTime);
				transform.position = position;

			}


}
}
