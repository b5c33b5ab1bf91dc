using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class towerTarget : MonoBehaviour {
    public GameObject[] units;
    public GameObject[] targets;
    public float[] dist;
    public Transform target ;
    public float distance;
    public float ralentisment;
    public bool randomTargets;
    public int nOfTragets;
    public towerSC towerScript;
    #region sort by distance
		public IEnumerator sortbydistance () {
			units =  GameObject.FindGameObjectsWithTag("unit");
			dist = new float[units.Length];
			List<GameObject> tempArr = new List<GameObject>();
	        for(int u = 0; u < units.Length; u++){
				GameObject unit = units[u];
	            // dist is indexed by unit and sized to the tagged units on each search.
	            dist[u] = Vector3.Distance(unit.transform.position, transform.position);
	            // A unit counts only if it is in range and its typeMove matches a kind the tower
	            // may hit.
	            if(dist[u] < distance && ((GetComponent(typeof(towerSC)) as towerSC).groundTarget && (unit.GetComponent(typeof(unitSC)) as unitSC).typeMove == "ground" ||  (GetComponent(typeof(towerSC)) as towerSC).airTarget && (unit.GetComponent(typeof(unitSC)) as unitSC).typeMove == "air")){
					// Slowing towers skip units that are already slowed at least this much, so the
					// slow spreads to other units.
					if(ralentisment == 0){
		                tempArr.Add(unit);
						tempArr.Sort(Sorter);
					}else{
						if((unit.GetComponent(typeof(unitSC)) as unitSC).ralentisment < ralentisment){
							tempArr.Add(unit);
							tempArr.Sort(Sorter);
						}
					}
	            }
				//limite
                for(int a = 0; a <tempArr.Count && a < targets.Length; a++){
					// At most targets.Length units are kept. Stale entries beyond nOfTragets stay
					// in targets, so readers must limit themselves to nOfTragets.
					nOfTragets = a + 1;
	                targets[a] = tempArr[a] ;
	                // The first entry after sorting has the lowest avance.
	                target = targets[0].transform ;
	            }
	        }
			yield return new WaitForSeconds(1);
	    }
	//sorter
	public int Sorter(GameObject A, GameObject B){
		return (A.GetComponent(typeof(unitSC)) as unitSC).avance.CompareTo((B.GetComponent(typeof(unitSC)) as unitSC).avance);
	}
	#endregion
	#region update
	public virtual void Update () {	
		towerScript.target=target;
		//Clean the target array, if there are units
		if(GameObject.FindGameObjectsWithTag("unit") != null){
			//find one target
			if(!target)
				StartCoroutine(sortbydistance());
			else{		 
				// The target is dropped once it leaves range, and the next frame starts a new
				// search.
				if(Vector3.Distance(target.position, transform.position) >= distance)
				target=null;
			}
		}
	}
	#endregion
	public virtual void  Main (){}
}
