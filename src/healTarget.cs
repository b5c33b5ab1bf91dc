/*
 * Chooses a damaged tower within AttDistance and passes it to towerSC.target each frame. When
 * there is no target, Update starts sortbydistance, which gathers damaged towers in range and
 * sorts them by hpMAX / hp.
 */
using UnityEngine;
using System;
using Boo;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class healTarget : MonoBehaviour{
	
public GameObject[] units;
public GameObject[] targets;
public float[] dist;
public Transform target;
public float distance;
	public towerSC towerScript;
	
public healTarget() {
	
}
void Start() {
towerScript = (towerSC) GetComponent(typeof(towerSC));

}

/// <summary>
/// The scan runs as soon as the coroutine starts, and the one second wait only delays its end;
/// units, dist and targets need at least as many entries as there are towers.
/// </summary>
public IEnumerator sortbydistance() {
GameObject[] towers = GameObject.FindGameObjectsWithTag("tower");
List<GameObject> damaged = new List<GameObject>();
for ( var i = 0; i < towers.Length; i++ ){
	units[i] = towers[i];
	dist[i] = Vector3.Distance(units[i].transform.position,transform.position);
	if(units[i] && dist[i] < distance && units[i].GetComponent<towerSC>().hp < units[i].GetComponent<towerSC>().hpMAX) {
		damaged.Add(units[i]);
		damaged.Sort((A, B) => (int) Sorter(A, B));
	}
	for ( var s = 0; s < damaged.Count; s++ ){
		targets[s] = damaged[s];
		target = targets[0].transform;
	}
		}
yield return new WaitForSeconds(1);
	}


public float Sorter(GameObject A, GameObject B) {
	
	// Orders towers by ascending hpMAX / hp, and target becomes the first after sorting.
	return (A.GetComponent<towerSC>().hpMAX/A.GetComponent<towerSC>().hp).CompareTo(B.GetComponent<towerSC>().hpMAX/B.GetComponent<towerSC>().hp);	

}

void Update() {

	towerScript.target = target;
	
	// Dropping a healed target here, or one out of range below, makes the next frame start a new
	// scan.
	if(target && (target.GetComponent<towerSC>().hp >= target.GetComponent<towerSC>().hpMAX) ) target = null;
	
	distance = towerScript.AttDistance[towerScript.lvl];
	if(GameObject.FindGameObjectsWithTag("tower") == null) return;
	if(!target){
	
	StartCoroutine(sortbydistance());

	}else{
	if(Vector3.Distance(target.position, transform.position) >= distance) target = null;
	}
}

}
