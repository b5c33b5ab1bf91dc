/*
 * Wave spawner: a countdown ticks only while no object tagged unit exists, after which Update
 * advances Wawe and spawns unitNmbr[Wawe] copies of unit[Wawe], one every spawnTime[Wawe] seconds.
 * Each spawned unit gets its hp, speed and gold scaled by that wave's entries and receives the
 * path points np. When a wave's count reaches zero, the next countdown is set to 10 seconds.
 * mobIcon previews the next wave's unit texture. The per-wave arrays are indexed by Wawe and need
 * WaweCount entries.
 */
using UnityEngine;

[System.Serializable]
public class spawnMob : MonoBehaviour
{
public int WaweCount;
public int Wawe;
public int[] unitNmbr;
public float[] spawnTime;
public float spawnThisTime;
public float[] hpMax;
public float[] speed;
public float[] gold;
public float nextWaweTime;
public Transform[] unit;
public bool startWawe;
public Transform [] np;
public float totalDistance;
public GUISkin guiSKIN;
public bool textinfo = true;
public GameObject mobIcon;
public float difficulte;



private Transform myTransform;




void Start ()
{
	startWawe = false;
	// A stored difficulte of 0, which includes a missing key, falls back to 1 so that unit hp is
	// not zeroed.
	if(PlayerPrefs.GetFloat("difficulte") != 0)
	difficulte = PlayerPrefs.GetFloat("difficulte");
	else
	difficulte = 1;
}



void Awake()
{
    myTransform = transform;
}




void OnDrawGizmos()
{
    Gizmos.color = Color.red;
    Gizmos.DrawSphere (transform.position, 0.5f);
}





void Update ()
{


// The bound is checked first, so unitNmbr[Wawe+1] is read only when that index exists.
if(Wawe+1 < WaweCount && unitNmbr[Wawe+1] > 0)
{
mobIcon.active = true;
mobIcon.GetComponent<Renderer>().material.SetTexture("_MainTex", unit[Wawe+1].GetComponent<unitSC>().imgIcon);
}
else mobIcon.active = false;





// Nothing below advances while the game is paused with a timeScale of 0.
if(Time.timeScale != 0)
{




	// The path length is summed from each point's distance on the first unpaused frame; if the sum
	// comes out 0, it is redone every frame.
	if(totalDistance == 0)
		{	
			for(int i = 0; i < np.Length; i++)
				{
					totalDistance += np[i].GetComponent<npSC>().distance;
				}
		}
    
        if(Wawe < WaweCount) 
        {      
			// MoveTowards clamps at 0, so the exact equality test below is reliable.
			if(nextWaweTime != 0 && !GameObject.FindGameObjectWithTag("unit"))
       		nextWaweTime = Mathf.MoveTowards(nextWaweTime,0,Time.deltaTime);		

			if(nextWaweTime == 0 && !startWawe)
			{
			Wawe++;
			startWawe = true;
			}
			
		}

		if(startWawe && Wawe<WaweCount)
		{

			
		    if(spawnThisTime > 0)	
			spawnThisTime = Mathf.MoveTowards(spawnThisTime,0,Time.deltaTime);
			
		    if(spawnThisTime == 0)		
		    {
         		Transform objSpawn = (Transform)Instantiate (unit[Wawe],new Vector3(myTransform.position.x,myTransform.position.y,myTransform.position.z  +  Random.Range(-0.3f,0.3f)),myTransform.rotation);
			// For example, a base hpmax of 100 with hpMax[Wawe] 1.5 and difficulte 2 gives 300.
			objSpawn.gameObject.GetComponent<unitSC>().hpmax = objSpawn.gameObject.GetComponent<unitSC>().hpmax * ( hpMax[Wawe] * difficulte);
			objSpawn.gameObject.GetComponent<unitSC>().speedmax = objSpawn.gameObject.GetComponent<unitSC>().speedmax * speed[Wawe];	
			objSpawn.gameObject.GetComponent<unitSC>().gold =  (int)(objSpawn.gameObject.GetComponent<unitSC>().gold * gold[Wawe]);	
			objSpawn.gameObject.GetComponent<unitSC>().avance = totalDistance;
				for(int n = 0; n < np.Length; n++)
				{
				// Copies into the unit's own np array, which must be at least np.Length long.
				objSpawn.gameObject.GetComponent<unitSC>().np[n] = np[n];
				}
	
         		unitNmbr[Wawe] -= 1;
         		spawnThisTime = spawnTime[Wawe];
      		}	
		        // Ending the wave sets a fresh 10-second gap, which starts counting only once no
		        // unit remains.
		        if(unitNmbr[Wawe] <= 0)
		        {
		        startWawe = false;
		        nextWaweTime = 10;}
		}
}
}
}
