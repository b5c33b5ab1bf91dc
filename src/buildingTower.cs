/*
 * Raises a tower over time, plays its build animation, then marks the towerSC on the same object
 * as built. When sell is set, the same clip runs backwards and the tower sinks again. The building
 * counter rises toward buildingTime at one unit per second while towerRotatObj climbs toward
 * rotatePlace, and it falls toward zero during the sink.
 */
using UnityEngine;
[System.Serializable]
public class buildingTower : MonoBehaviour {

// Use this for initialization
public float buildingTime;
public float building;
public Transform towerRotatObj;
public Transform rotatePlace;
public bool build;
public bool sell;
public Vector3  startPos;
public GameObject otherAnimationObj;
public  GameObject otherAnimBuild;
public GameObject animObj2;
	
	void Start () {
	// Remembered so the sink can return the tower to its starting height.
	if (towerRotatObj) startPos = towerRotatObj.position;
	}
	
	void Update () {

	// An exact float comparison works here because MoveTowards lands exactly on its target.
	if (building==buildingTime){
	if (!build&&!sell){
	animation.Play("building");
	if (animObj2) animObj2.GetComponent<Animation>().Play("building");
	build = true;
	if (otherAnimBuild) otherAnimBuild.GetComponent<Animation>().Play("building2");
	}
	// towerSC is told only after the build clip has stopped playing.
	if (!animation.isPlaying&&build&&!sell) GetComponent<towerSC>().build = true;
	}
	else if (!sell){
	building = Mathf.MoveTowards(building, buildingTime, 1*Time.deltaTime);
	if (towerRotatObj){
	var riseY = Mathf.MoveTowards(towerRotatObj.position.y, rotatePlace.position.y, 0.7f * Time.deltaTime);
	var risePos = towerRotatObj.position;
	risePos.y = riseY;
	towerRotatObj.position = risePos;
	}
	}
	
	if (sell){
	if (!animation.IsPlaying("building")&&building == 2){
	// Moving building off exactly 2 makes this reverse setup run only once.
	building -= 0.1f;
	animation.CrossFade("building");
	
	if (animObj2){
	animObj2.GetComponent<Animation>()["building"].normalizedTime = 1;
	animObj2.GetComponent<Animation>().CrossFade("building");
	animObj2.GetComponent<Animation>()["building"].speed = -1;
	}
	animation["building"].speed = -1;
	if (otherAnimBuild) otherAnimBuild.GetComponent<Animation>()["building2"].normalizedTime = 1;
	}
	
	if (animation["building"].normalizedTime == 0){ 
	building = Mathf.MoveTowards(building, 0, 1*Time.deltaTime);
	if (towerRotatObj){
	var sinkY = Mathf.MoveTowards(towerRotatObj.position.y, startPos.y, 1*Time.deltaTime);
	var sinkPos = towerRotatObj.position;
	sinkPos.y = sinkY;
	towerRotatObj.position = sinkPos;
	}
	}
	
	if (otherAnimBuild&&building > 1&&animation["building"].normalizedTime < 0.5f){
	otherAnimBuild.GetComponent<Animation>().Play("building2");
	otherAnimBuild.GetComponent<Animation>()["building2"].speed = -1;
	}
	
	if (otherAnimationObj&&building < 0.9f&&!animation.IsPlaying("building"))
	otherAnimationObj.animation.Play("close");
	}
	
	}
}
