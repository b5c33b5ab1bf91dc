/*
 * Flies a healing drone between its base and the tower that the parent towerSC targets, restoring
 * that tower's hp while mana lasts. The heal amount and recharge speed are read each frame from
 * the parent's dmg and reloadingT arrays at its current lvl. Mana drops by 2 per heal and refills
 * only while the drone is within 0.2 of its base, and a mana bar above the drone shows the
 * remaining fraction.
 */
using UnityEngine;
using System;
[System.Serializable]
public class healDroneSC : MonoBehaviour{
	
public towerSC towerScript;
public float heal;
public float healMana;
public float healManaMax;
public float speed;
public Transform target;
public Transform @base;
public float healRecharge;
public float healDistance;
public bool recharge;
public bool healing;
public float rand;
public float moveRandX;
public float moveRandZ;
public float moveRandY;
public Transform rotTarget;
public float healCD;
public Transform manaBar;
public Animation anim;
public ParticleSystem healParticle;
public LineRenderer healLine;

public healDroneSC() {
	recharge = true;
}

void Start() {
	towerScript = (towerSC) transform.parent.GetComponent(typeof(towerSC));
}

void Update() {
	heal = towerScript.dmg[towerScript.lvl];
	healRecharge = towerScript.reloadingT[towerScript.lvl];
	transform.eulerAngles = Vector3.Lerp(transform.eulerAngles,rotTarget.eulerAngles,3 * Time.deltaTime );
	
	// The recharge flag clears only when mana is exactly at the maximum, which MoveTowards
	// reaches, and is set again at zero or below, so a drained drone stays home until fully
	// refilled.
	if(healMana == healManaMax) recharge = false;
	if(healMana <= 0) recharge = true;
	
	#region recharge	
	if( recharge ){
		transform.position = Vector3.Lerp(transform.position, @base.position,speed * Time.deltaTime);
		target = null;
	}else{
		target = towerScript.target;
	}
	
	if(Vector3.Distance(transform.position, @base.position) < 0.2f){
		// Refills at 10 - healRecharge per second, e.g. 6 per second for a recharge value of 4.
		healMana = Mathf.MoveTowards(healMana, healManaMax,((10 - healRecharge)*Time.deltaTime));
		rotTarget.eulerAngles = @base.eulerAngles;
	}	
	
	#endregion


	if(target){		

	if(Vector3.Distance(transform.position, @base.position) > 0.5f) rotTarget.LookAt(new Vector3(target.position.x,target.position.y+0.3f,target.position.z));

		if(healing == false){

			transform.position = Vector3.Lerp(transform.position, target.position,speed * Time.deltaTime);
			// stop healing
			healParticle.Stop();
			anim.CrossFade("close");
			healLine.active = false;
				
			// if the distance from target is less than "healDistance" then start healing //
			if(Vector3.Distance(transform.position, target.position) <= healDistance)healing = true;			
			 		
		}else{
			
			// rand climbs by 0.5 per second, so a new hover offset around the target is picked
			// every two seconds.
			rand = Mathf.MoveTowards(rand,1,0.5f * Time.deltaTime);
				if(rand == 1){
			rand = 0;
			moveRandX = UnityEngine.Random.Range(-1.5f, 1.55f);
			moveRandZ = UnityEngine.Random.Range(-1.5f, 1.5f);
			moveRandY = UnityEngine.Random.Range(-1f, 0.7f);
			}
			transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x+ moveRandX,target.position.y+2 + moveRandY,target.position.z+ moveRandZ),speed * Time.deltaTime);
			
			
			// if the distance from target is fun than healDistance then start heading him again //
			if(Vector3.Distance(transform.position, target.position) > healDistance) healing = false;
			
			// While healing, healCD reaches 1 about once per second; each time, heal is added to
			// the target's hp and 2 mana is spent.
			healCD = Mathf.MoveTowards(healCD, 1, 1*Time.deltaTime);																					
			 if(healCD == 1){
			target.GetComponent<towerSC>().hp = target.GetComponent<towerSC>().hp + heal;
			healCD = 0;
			healMana -= 2;
			anim.CrossFade("open");
			healParticle.Play();
			healLine.active = true;
			}
			healLine.SetPosition(0,healParticle.transform.position);
			healLine.SetPosition(1,new Vector3(target.position.x,target.position.y+0.3f,target.position.z));

		}
	
	
	
					
	}else{		

		transform.position = Vector3.Lerp(transform.position, @base.position,speed * Time.deltaTime);
		if(Vector3.Distance(transform.position, @base.position) > 0.5f) rotTarget.LookAt(@base);
		anim.CrossFade("close");
		healParticle.Stop();
		healLine.active = false;
	}
	
	
	
	
	// mana
	
	if(healMana > 0){
	
	manaBar.transform.position = new Vector3(transform.position.x, transform.position.y+1,transform.position.z);
	manaBar.active = true;
	
	float barWidth;
	Vector3 barScale;
	
	// The bar width is the mana fraction times 0.8, e.g. half mana gives 0.4, and the texture is
	// scaled by the same fraction.
	barWidth = healMana / healManaMax * 0.8f;
	// scale the heal mana bar = healMana / healManaMax //
	barScale = manaBar.transform.localScale;
	barScale.x = barWidth;
	manaBar.transform.localScale = barScale;

	
	// texture scale = healMana / healManaMax //
	
	manaBar.GetComponent<Renderer>().material.mainTextureScale = new Vector2(healMana / healManaMax,1);
	
	}else{
	manaBar.active =false;
	}

}
}
