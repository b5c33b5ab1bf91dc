/*
 * Runs one tower each frame. It turns the tower toward the target that towerTarget chooses, fires
 * when the tower is aimed and reloaded, and handles clicks for upgrade, sell and repair. It also
 * drives the damage smoke, the death effect and the info panel. Start fills a pool of missile
 * instances, and Update aims, calls attackF, then advances the reload timer that attackF resets
 * after a shot. Arrays indexed by lvl are read for levels 0 to 2. sellPrice grows with every
 * purchase and sets both the sell refund and the repair cost.
 */
using UnityEngine;
[System.Serializable]
public class towerSC : MonoBehaviour {
	#region global variable
	//rotation
	public Transform rotat;
	public Transform rotatUP;
	public Transform rotatTo;
	public Transform target;
	public bool targets;
	public int tournSpeed; //speed tourn turret
	//build tower
	public bool build; //build finish the building  
	public string nameTower;
	public float reloading;
	/// <summary>
	/// Reload time in seconds per level; reloading climbs toward the current entry at one unit per
	/// second, and a shot is allowed only when it equals that entry.
	/// </summary>
	public float[] reloadingT;
	public float[] dmg;
	public string dmgType = "low";
	public float []AttDistance;
	public int[] UpgradePrice;
	/// <summary>
	/// Slow value per level; an empty array turns off all slowing and the retarget that slowing
	/// causes.
	/// </summary>
	public float[] ralentisment;
	public float timeRalent;
	public int lvl;
	public GameObject[] muzzleFlash;
	public GameObject infoOBJ;
	public bool select;
	public int sellPrice;
	public bool sell;
	private GameObject game;
	public GameObject tower;
	public float hp;
	public float hpMAX;
	public GameObject missil;
	public GameObject balls;
	public GameObject distanceOBJ;
	public GameObject sellT;
	public bool repairF;
	public LayerMask layerM;
	public GameObject[] particlesBreak;
	/// <summary>
	/// attackF places slot i at guns[i], so guns needs at least as many entries as this array.
	/// </summary>
	public GameObject[] missilPool;
	//guns
	public Transform [] guns;
	public Transform missilParticle;
	public GameObject deathParticle;
	public bool missilAutoGuid;
	public Transform imgAttack;
	private Transform myTransform;
	public bool groundTarget = true;
	public bool airTarget = true;
	public GameObject laser;

		public bool battleTower = true;
	#endregion
	#region start
	/// <summary>
	/// sellPrice starts at the build cost UpgradePrice[0]; the range goes to towerTarget only for
	/// battle towers, since Update aims only when battleTower is set.
	/// </summary>
	public virtual void Start () {
		hp=hpMAX;
		game=GameObject.FindGameObjectWithTag("game");
		//total prix
		sellPrice = UpgradePrice[0];
		if(battleTower)
		(GetComponent (typeof(towerTarget)) as towerTarget).distance = AttDistance[0];
		// Missile instances are made once here and then reused by toggling active.
		if(missil){
			for(int i=0;i<missilPool.Length;i++)
				missilPool[i] = (GameObject)Instantiate(missil, transform.position, missil.transform.rotation);
		}
	}
	#endregion
	#region awake
	public virtual void Awake () {
			myTransform = transform;
	}
	#endregion
	#region Attack
	/// <summary>
	/// Update calls this only when the turret faces its target, or at once when no rotatTo pivot is
	/// set.
	/// </summary>
	public virtual void  attackF (){
		RaycastHit hit = new RaycastHit();
		//CHeck the reloading
		if(reloading == reloadingT[lvl])	{	
			if(ralentisment.Length > 0)
				(GetComponent(typeof(towerTarget)) as towerTarget).ralentisment = ralentisment[lvl];
			//if missiles
			if(missil){
				//Active the missile on one the guns	
				for(int i=0;i<missilPool.Length;i++){			
					// Every inactive slot is launched in one call. reloading returns to 0 only
					// when the loop meets a slot that is still active, so if all slots were free
					// the reset happens on the next call.
					if(!missilPool[i].active){
						missilPool[i].transform.position = guns[i].position;
						// Auto-guided missiles keep their own rotation, while others leave along
						// the gun's forward axis; the flag is read from the prefab, not from the
						// instance.
						if(!(missil.GetComponent(typeof(missilSC)) as missilSC).autoGuide)
							missilPool[i].transform.rotation = guns[i].rotation;
						// With targets set, the missile gets no target and the tower drops its
						// own, so towerTarget searches again on its next Update.
						if(!targets)
							(missilPool[i].GetComponent(typeof(missilSC)) as missilSC).target= target;
						else{	
							target=null;
						(GetComponent(typeof(towerTarget)) as towerTarget).target = null;
						}
						(missilPool[i].GetComponent(typeof(missilSC)) as missilSC).dmg = (int)dmg[lvl];
						(missilPool[i].GetComponent(typeof(missilSC)) as missilSC).dmgType = dmgType;
						missilPool[i].active=true;
						if(animation)
							animation.Play ("attack");
						//show muzzle flash
						for(int j=0;j<muzzleFlash.Length;j++){
							(muzzleFlash[j].GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
							// One sound plays per muzzle flash, so two flashes give two
							// overlapping shots.
							audio.PlayOneShot(audio.clip,1);
						}
					}else
						reloading = 0;
				}
			}else{
				//syml bullets on the guns	
				for(int k=0;k<guns.Length;k++){	
					Vector3 fwd = guns[k].TransformDirection (Vector3.forward);
					// Each gun casts its own ray, limited to the current level's range and to
					// layerM.
					Physics.Raycast (guns[k].position, fwd, out hit, AttDistance[lvl], layerM.value);
					// Only colliders tagged unit count as hits. Slowing a hit unit also clears
					// towerTarget's target, and its search skips units already slowed at least
					// this much, so the tower moves on to a fresh unit.
					if(hit.collider && hit.collider.tag == "unit"){
						// When a laser object exists, it is only switched on here and this method
						// deals no damage.
						if(laser)
							laser.active = true;
						if(balls)
							(balls.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
						//Deal damage 
						if(!laser)
							(hit.collider.GetComponent(typeof (unitSC)) as unitSC).dmgCalcul((int)dmg[lvl], dmgType);
						//Slow down
						if(ralentisment.Length >0){
							(hit.collider.GetComponent(typeof (unitSC)) as unitSC).ralentisment = ralentisment[lvl];
							(hit.collider.GetComponent(typeof (unitSC)) as unitSC).timeRalent = timeRalent ;
							//Old target null
							(GetComponent(typeof(towerTarget)) as towerTarget).target = null;
						}
						//show a particle system if the towers has missil particles and the object hit do't have missil
						if(missilParticle){
							missilParticle.transform.position = hit.point;	
							(missilParticle.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();	
						}
						//show muzzle flash
						for(int z=0;z<muzzleFlash.Length;z++){
							(muzzleFlash[z].GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
						}
						if(animation)
							animation.Play ("attack");
						audio.PlayOneShot(audio.clip,1);
						//reloading on 0
						reloading = 0;
					}
					//show img attack
					if(imgAttack){
						(imgAttack.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0,guns[0].position);
						(imgAttack.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1,hit.point);
						// The line from the first gun to the hit point is shown even when the ray
						// missed; Update hides it once reloading passes 7 percent of the reload
						// time.
						imgAttack.gameObject.active = true;
					}
				}
			}
		}else{//If the tower is reloading but the guid algo is on then guid the missil
			// During the first 10 percent of the reload, auto-guided missiles are pointed each
			// frame at a random one of the first nOfTragets sorted targets, with the pool indexed
			// by gun number.
			for(int m =0;m<guns.Length;m++)
			if(missilAutoGuid && reloading < reloadingT[lvl] *0.1f){		
				// Random.Range with int bounds excludes the maximum, so with 3 targets pick is 0,
				// 1 or 2.
				int pick = Random.Range ( 0,(GetComponent(typeof (towerTarget)) as towerTarget).nOfTragets);
				if(missilPool[m] !=null)
				if((GetComponent(typeof (towerTarget)) as towerTarget).targets[pick] != null)
					(missilPool[m].GetComponent(typeof(missilSC)) as missilSC).target = (GetComponent(typeof (towerTarget)) as towerTarget).targets[pick].transform;
			}
		}
	}
	#endregion
	#region repair
	/// <summary>
	/// One hp costs half the tower's value spread over its max hp: with sellPrice 200 and hpMAX 100
	/// that is 1 gold. Repair restores 2 hp per second and charges 2 gold per second here. It stops
	/// once gold falls below the price of one hp.
	/// </summary>
	public virtual void repair(){
		if((game.GetComponent(typeof(gameSC)) as gameSC).gold >=sellPrice/hpMAX*0.5f){
			(game.GetComponent(typeof(gameSC)) as gameSC).gold =(game.GetComponent(typeof(gameSC)) as gameSC).gold - sellPrice/hpMAX*0.5f*Time.deltaTime*2;
			hp +=1 *Time.deltaTime*2;
		}else
			repairF=false;
	}
	#endregion
	#region update
	/// <summary>
	/// Aiming, reloading, clicks and repair pause while the tower is unbuilt or sold, or while
	/// timeScale is 0.
	/// </summary>
	public virtual void Update () {
		//reload
		if(build && !sell && Time.timeScale != 0){
			if(imgAttack && reloading > reloadingT[lvl] * 0.07f)
				imgAttack.gameObject.active = false;
			//look at target
			if(target && target != null && battleTower){
				if(rotatTo){
					rotatTo.transform.LookAt((target.GetComponent(typeof (unitSC)) as unitSC).targetObj);
					// Yaw turns at most tournSpeed degrees per second toward the direction rotatTo
					// points at, and rotatUP does the same for pitch.
					float angle = Mathf.MoveTowardsAngle(rotat.eulerAngles.y, rotatTo.eulerAngles.y, tournSpeed * Time.deltaTime);
					float angle2;
					Vector3 rotatEuler = rotat.eulerAngles;
					rotatEuler.y =  angle;
					rotat.eulerAngles = rotatEuler;
					if(rotatUP){
						angle2 = Mathf.MoveTowardsAngle(rotatUP.eulerAngles.x, rotatTo.eulerAngles.x, tournSpeed * Time.deltaTime);
						Vector3 rotatUPEuler = rotatUP.eulerAngles;
						rotatUPEuler.x =  angle2;
						rotatUP.eulerAngles = rotatUPEuler;
					}
					// Fires only when yaw is within 0.1 degrees either way; pitch is not checked.
					if(Mathf.DeltaAngle(rotat.eulerAngles.y, rotatTo.eulerAngles.y)<0.1f)
						if(Mathf.DeltaAngle(rotat.eulerAngles.y, rotatTo.eulerAngles.y)>-0.1f)
							attackF();
				}else
					attackF();
			}
			//reloading
			reloading =  Mathf.MoveTowards(reloading, reloadingT[lvl], Time.deltaTime);
			//Select tower
			if(select){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// buttons actions
				if(Input.GetMouseButtonUp(0)){
					// Clicks are tested on a 100-unit ray from the camera and ignored while the
					// camera is moving.
					if(Physics.Raycast (ray, out hit, 100))
						if(!(game.GetComponent(typeof(gameSC)) as gameSC).moveCam){
					//upgrade
						if(lvl <2)
							if(hit.collider.name == "buttonUpgrade")
								if((game.GetComponent(typeof(gameSC)) as gameSC).gold >=UpgradePrice[lvl+1]){
								(game.GetComponent(typeof(gameSC)) as gameSC).gold =(game.GetComponent(typeof(gameSC)) as gameSC).gold -UpgradePrice[lvl+1];
								// sellPrice sums all money spent: UpgradePrice {100, 50, 80} gives
								// 230 after both upgrades and a 60 percent refund of 138. lvl
								// stops at 2.
								sellPrice += UpgradePrice[lvl+1];
								lvl++;
								(GetComponent(typeof (towerTarget)) as towerTarget).distance = AttDistance[lvl];
								}
					//sell
					if(hit.collider.name == "buttonSell"){	
						(game.GetComponent(typeof(gameSC)) as gameSC).gold =(game.GetComponent(typeof(gameSC)) as gameSC).gold +sellPrice*0.6f;
						// Clearing build and setting sell stops the main Update block from the
						// next frame on.
						infoOBJ.active= false;
						build = false;
						sell = true;
						(sellT.GetComponent(typeof(pointSC)) as pointSC).Point =sellPrice * 0.6f;
						sellT.active = true;
						// The refund popup is detached so it survives the tower's destruction.
						sellT.transform.parent = null;
						if(GetComponent(typeof(buildingTower))){
							(GetComponent(typeof(buildingTower)) as buildingTower).sell = true;
							animation["building"].normalizedTime = 1;
							// With a buildingTower, the model is destroyed after 8 seconds;
							// otherwise it is destroyed at once.
							Destroy(tower, 8);
						}else
							Destroy(tower);
					}
					// Repair is a toggle; the repair block clears it again at full hp or when gold
					// runs short.
					if(hit.collider.name == "buttonRepair")
							repairF = !repairF;
							}
				}
			}else
				distanceOBJ.active = false;
			//repair	
			if(repairF && hp < hpMAX)
				repair();
			else
				repairF=false;
		}
		// Repair can overshoot by one frame's worth, so hp is clamped here.
		if(hp > hpMAX)
			hp=hpMAX;
		//DESTROY
		if(hp >0){
			// Break particles grow with lost health: hp 30 of 100 gives round(0.7 * 10) = 7 per
			// second, and at full hp they stop.
			for(int i =0;i<particlesBreak.Length;i++)
				if(hp<hpMAX){
					(particlesBreak[i].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission=true;
					(particlesBreak[i].GetComponent(typeof(ParticleSystem)) as ParticleSystem).emissionRate=Mathf.RoundToInt((1 - (hp/hpMAX)) * 10);
				}else
					(particlesBreak[i].GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission=false;
		}else{		
			// The death particle is detached before the tower and this object are destroyed, so it
			// can keep playing.
			deathParticle.transform.parent =null;
			deathParticle.active=true;
			select=false;
			if(infoOBJ)
				infoOBJ.active = false;
			Destroy(tower);
			Destroy(gameObject);
		}
		//info
			if(infoOBJ)
			if(select && !sell){
	
				#region lvl gun
				// Panel values are pushed every frame while the tower is selected, so they follow
				// upgrades and damage at once.
				distanceOBJ.active = true;
				(distanceOBJ.GetComponent(typeof(Projector)) as Projector).orthographicSize = AttDistance[lvl];
				#endregion
				#region info tower
				// repairPrice is the per-hp rate times missing hp: at 1 gold per hp, hp 60 of 100
				// shows 40.
				infoOBJ.active = true;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).build = build;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).nameI = nameTower;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).gunsI = guns.Length;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).hp = hp;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).hpMAX = hpMAX;
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).dmgI = dmg[lvl];
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).attSPI = reloadingT[lvl];
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).attDI = AttDistance[lvl];
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).repairPrice = sellPrice / hpMAX * 0.5f *(hpMAX - hp);
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).battleTower = battleTower;
				//cibles
				if(groundTarget && airTarget)
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).cibles = "ground/air";
				if(groundTarget && !airTarget)
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).cibles = "ground";
				if(!groundTarget && airTarget)
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).cibles = "air";
				if(!groundTarget && !airTarget)
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).cibles = " ";
				#endregion
				#region Upgrade and sell
				//upgrade
				if(lvl <2)
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).priceUPriceI =UpgradePrice[lvl+1];
				else 
					(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).priceUPriceI =0;
				//sell
				(infoOBJ.GetComponent(typeof(infoSC)) as infoSC).sellPriceI = (int)(sellPrice*0.6f);
				#endregion
			}
		//deselect
		if(sell && select){
			infoOBJ.active=false;
			distanceOBJ.active = false;
			}
		if(!select)
			distanceOBJ.active=false;
	}
	#endregion
	public virtual void  Main (){}
}
