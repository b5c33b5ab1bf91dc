/*
 * An enemy unit walks a chain of waypoint transforms with a NavMeshAgent, loses health to typed
 * damage, can be slowed, and may turn a turret to shoot objects tagged "tower". Awake caches the
 * agent; Start fills hp and speed, spawns the health bar and sends the agent to np[npQ]. Each
 * Update then runs the slow timer, turret aiming and firing, either death handling or movement
 * visuals, the health bar, and waypoint advancing. Dying pays gold into the game object's gameSC;
 * reaching the last waypoint takes one life from it instead.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class unitSC : MonoBehaviour
{
    public float hp;

    public float hpmax;

    public int gold;

    public GameObject game;

    public float speed;

    public float speedmax;

    public Transform[] np;

    /// <summary>
    /// Index of the waypoint in np the agent is currently heading to.
    /// </summary>
    public int npQ;

    public GameObject deathObj;

    public GameObject deathAnim;

    public GameObject hpBar;

    private NavMeshAgent agent;

    private Transform myTransform;

    /// <summary>
    /// Goes more negative as the unit covers ground, so it measures distance travelled.
    /// </summary>
    public float avance;

    public int fireResiste;

    public int iceResiste;

    public int arcanResiste;

    public int foudreResiste;

    public float dmg;

    public float armor;

    public float ralentisment;

    public float timeRalent;

    public GameObject cashT;

    public GameObject[] partiOfobjAfterDeath;

    public Transform[] wheels;

    public GameObject[] particlesBreak;

    public GameObject[] textureMove;

    public string armorType;

    public Transform tower;

    public Transform target;

    public Transform gun;

    public Transform rotatTo;

    public float tournSpeed;

    public int attackDmg;

    public float attackDistance;

    public float attackSpeed;

    public float recharge;

    public GameObject gunParticle;

    public GameObject[] trails;

    public GameObject missil;

    public float speedMissil;

    public float infightTime;

    public Transform missilParticle;

    public Transform targetObj;

    public string typeMove;

    public Texture imgIcon;

    public bool laser;

    public GameObject laserObj;

    public unitSC()
    {
        armorType = "low";
        typeMove = "ground";
    }

    /// <summary>
    /// Damage whose type matches armorType is taken in full, while any other type is multiplied by
    /// armor; for example eDMG 10 with armor 0.5 and a different type takes 5 hp.
    /// </summary>
    public virtual void dmgCalcul(int eDMG, string dmgType)
    {
        if (dmgType == armorType) {
            hp = hp - eDMG;
        }

        if (dmgType != armorType) {
            hp = hp - (eDMG * armor);
        }
    }

    public virtual void Start()
    {
        hp = hpmax;
        game = GameObject.FindGameObjectWithTag("game");
        // Replaces the prefab reference with a spawned instance placed one unit above targetObj;
        // all later bar updates and destruction act on this instance.
        hpBar = (GameObject) Object.Instantiate(hpBar, new Vector3(transform.position.x, targetObj.position.y + 1, transform.position.z), hpBar.transform.rotation);
        speed = speedmax;
        // Relies on Awake having cached agent, and on np holding at least npQ + 1 entries.
        agent.SetDestination(np[npQ].position);
        // The single missil object gets the attack values once here and is unparented so it no
        // longer follows the unit; firing later reuses it.
        if (missil) {
            ((missilMobs) missil.GetComponent(typeof(missilMobs))).dmg = attackDmg;
            ((missilMobs) missil.GetComponent(typeof(missilMobs))).speed = speedMissil;
            missil.transform.parent = null;
        }
    }

    public virtual void Awake()
    {
        myTransform = transform;
        agent = GetComponent<NavMeshAgent>();
    }

    public virtual void Update()
    {
        // ralentisment is the fraction of speed removed, so 0.3 gives speed = 0.7 * speedmax.
        if (ralentisment > 0) {
            speed = speedmax * (1 - ralentisment);
        }

        // timeRalent counts down in seconds, and at zero the slow is cleared, so a slow lasts only
        // while its timer is above zero.
        timeRalent = Mathf.MoveTowards(timeRalent, 0, Time.deltaTime);
        if (timeRalent == 0) {
            speed = speedmax;
            ralentisment = 0;
        }

        // Firing below is allowed only once this cooldown reaches exactly zero.
        recharge = Mathf.MoveTowards(recharge, 0, Time.deltaTime);

        // While a target exists infightTime is held at 2, so after the target is lost the turret
        // waits two seconds before turning back toward the path.
        if (target) {
            infightTime = 2;
        }

        if (tower) {
            RaycastHit hit = new RaycastHit();
            // rotatTo is pointed straight at the target; the gun's z angle and the tower's y angle
            // then chase it at tournSpeed degrees per second.
            rotatTo.LookAt(target);
            if (gun) {
                float angle = Mathf.MoveTowardsAngle(gun.eulerAngles.z, rotatTo.eulerAngles.z, tournSpeed * Time.deltaTime);
                Vector3 gunEuler = gun.eulerAngles;
                gunEuler.z = angle;
                gun.eulerAngles = gunEuler;
            }

            if (tower) {
                float angle = Mathf.MoveTowardsAngle(tower.eulerAngles.y, rotatTo.eulerAngles.y, tournSpeed * Time.deltaTime);
                Vector3 towerEuler = tower.eulerAngles;
                towerEuler.y = angle;
                tower.eulerAngles = towerEuler;
            }

            Vector3 forward = rotatTo.TransformDirection(Vector3.forward);
            // Together with the next check, the shot is taken only when the turret yaw is within
            // 0.1 degree either side of the aim.
            if (Mathf.DeltaAngle(tower.eulerAngles.y, rotatTo.eulerAngles.y) < 0.1f) {
                if (Mathf.DeltaAngle(tower.eulerAngles.y, rotatTo.eulerAngles.y) > -0.1f) {
                    if (recharge == 0 && target) {
                        // The ray leaves the tower along the aim, tilted up by 0.1, and only a
                        // collider tagged "tower" within attackDistance counts as a hit.
                        Physics.Raycast(tower.position, new Vector3(forward.x, forward.y + 0.1f, forward.z), out hit, attackDistance);
                        if (hit.collider && hit.collider.tag == "tower") {
                            if (!laser) {
                                // With a missil the projectile is moved to the gun and switched on
                                // toward the target; without one the hit tower's hp is reduced
                                // directly and an impact effect lives three seconds.
                                if (missil) {
                                    missil.transform.position = gun.transform.position;
                                    missil.transform.parent = null;
                                    missil.transform.rotation = gun.rotation;
                                    ((missilMobs) missil.GetComponent(typeof(missilMobs))).target = target.transform;
                                    missil.active = true;
                                }
                                else {
                                    ((towerSC) hit.collider.GetComponent(typeof(towerSC))).hp = ((towerSC) hit.collider.GetComponent(typeof(towerSC))).hp - attackDmg;
                                    if (missilParticle) {
                                        Transform particle = (Transform) Object.Instantiate(missilParticle, hit.point, transform.rotation);
                                        Object.Destroy(particle.gameObject, 3f);
                                    }
                                }

                                // Restarts the cooldown and sets the target on this object's
                                // mobTarget component to null.
                                recharge = attackSpeed;
                                ((mobTarget) GetComponent(typeof(mobTarget))).target = null;
                                audio.Play();
                                if (gunParticle) {
                                    ((ParticleSystem) gunParticle.GetComponent(typeof(ParticleSystem))).Play();
                                }
                            }
                            else {
                                // The laser branch switches on laserObj and restarts the cooldown
                                // but subtracts no hp here and leaves the mobTarget target set.
                                laserObj.active = true;
                                ((ParticleSystem) gunParticle.GetComponent(typeof(ParticleSystem))).Play();
                                audio.Play();
                                recharge = attackSpeed;
                            }
                        }
                    }
                }
            }

            infightTime = Mathf.MoveTowards(infightTime, 0, Time.deltaTime);
            if (infightTime == 0) {
                if (rotatTo) {
                    rotatTo.LookAt(np[npQ].position);
                    if (gun) {
                        float angle = Mathf.MoveTowardsAngle(gun.eulerAngles.z, rotatTo.eulerAngles.z, tournSpeed * Time.deltaTime);
                        Vector3 gunEuler = gun.eulerAngles;
                        gunEuler.z = angle;
                        gun.eulerAngles = gunEuler;
                    }

                    if (tower) {
                        float angle = Mathf.MoveTowardsAngle(tower.eulerAngles.y, rotatTo.eulerAngles.y, tournSpeed * Time.deltaTime);
                        Vector3 towerEuler = tower.eulerAngles;
                        towerEuler.y = angle;
                        tower.eulerAngles = towerEuler;
                    }
                }
            }
        }

        // Death adds this unit's gold to the game's total and shows the amount through cashT.
        if (hp <= 0) {
            ((gameSC) game.GetComponent(typeof(gameSC))).gold = ((gameSC) game.GetComponent(typeof(gameSC))).gold + gold;
            ((pointSC) cashT.GetComponent(typeof(pointSC))).Point = gold;
            cashT.active = true;
            cashT.transform.parent = null;
            // Each debris piece is detached and flung with random spin and a push that is always
            // upward, between 300 and 600.
            for (int i = 0; i < partiOfobjAfterDeath.Length; i++) {
                partiOfobjAfterDeath[i].active = true;
                partiOfobjAfterDeath[i].transform.parent = null;
                ((Rigidbody) partiOfobjAfterDeath[i].GetComponent(typeof(Rigidbody))).angularVelocity = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100));
                ((Rigidbody) partiOfobjAfterDeath[i].GetComponent(typeof(Rigidbody))).AddForce(Random.Range(-150, 150), Random.Range(300, 600), Random.Range(-150, 150));
            }

            // Death effects are unparented so they outlive the unit and remove themselves after
            // six and three seconds.
            if (deathObj) {
                deathObj.active = true;
                deathObj.transform.parent = null;
                Object.Destroy(deathObj, 6f);
            }

            if (deathAnim) {
                deathAnim.active = true;
                deathAnim.transform.parent = null;
                Object.Destroy(deathAnim, 3f);
            }

            // Unity destroys the object at the end of the frame, so the rest of this Update still
            // runs.
            Object.Destroy(gameObject);
            agent.enabled = false;
            Object.Destroy(hpBar);
            if (missil) {
                Object.Destroy(missil.gameObject, 3f);
            }
        }
        else {
            agent.speed = speed;
            // Subtracts the distance moved this frame, speed times frame time.
            avance = avance - (agent.velocity.magnitude * Time.deltaTime);
            if (wheels.Length > 0) {
                for (int i = 0; i < wheels.Length; i++) {
                    // Wheels turn 200 degrees per second for each unit of agent speed.
                    wheels[i].Rotate(agent.velocity.magnitude * 200 * Time.deltaTime, 0f, 0f);
                }
            }
            
            for (int i = 0; i < particlesBreak.Length; i++) {
                // Damage smoke grows with lost health: hp 40 of 100 gives an emission rate of
                // round(0.6 * 10) = 6, and full health switches emission off.
                if (hp < hpmax) {
                    ((ParticleSystem) particlesBreak[i].GetComponent(typeof(ParticleSystem))).enableEmission = true;
                    ((ParticleSystem) particlesBreak[i].GetComponent(typeof(ParticleSystem))).emissionRate = Mathf.RoundToInt((1 - hp / hpmax) * 10);
                }
                else {
                    ((ParticleSystem) particlesBreak[i].GetComponent(typeof(ParticleSystem))).enableEmission = false;
                }
            }

            for (int i = 0; i < textureMove.Length; i++) {
                ((Renderer) textureMove[i].GetComponent(typeof(Renderer))).material.mainTextureOffset = new Vector2(0f, Time.time + (agent.velocity.magnitude * 150 * Time.deltaTime));
            }
        }

        // The bar shows only while the unit is damaged and alive; at hp 30 of 100 it is 0.24 wide
        // with colour (0.7, 0.3, 0.1), shifting from green toward red.
        if (hp < hpmax && hp > 0) {
            hpBar.transform.position = new Vector3(transform.position.x, targetObj.position.y + 1, transform.position.z);
            hpBar.active = true;
            float barWidth = (hp / hpmax) * 0.8f;
            Vector3 barScale = hpBar.transform.localScale;
            barScale.x = barWidth;
            hpBar.transform.localScale = barScale;
            ((Renderer) hpBar.GetComponent(typeof(Renderer))).material.mainTextureScale = new Vector2(hp / hpmax, 1f);
            ((Renderer) hpBar.GetComponent(typeof(Renderer))).material.SetColor("_TintColor", new Color(1 - hp / hpmax, hp / hpmax, 0.1f, 1f));
        }
        else {
            hpBar.active = false;
        }

        // A waypoint counts as reached within about 0.63 units, the square root of 0.4; comparing
        // squared lengths skips the square root.
        if ((transform.position - np[npQ].position).sqrMagnitude < 0.4f) {
            // A dying unit has already been paid out above, so this guard keeps it from also
            // costing a life.
            if (hp > 0) {
                // The path ends at the last entry or at the first empty slot, and either one makes
                // the unit leave and cost the player one life.
                if (npQ + 1 < np.Length && np[npQ + 1]) {
                    npQ++;
                    agent.SetDestination(np[npQ].position);
                }
                else {
                    Object.Destroy(gameObject);
                    ((gameSC) game.GetComponent(typeof(gameSC))).life = ((gameSC) game.GetComponent(typeof(gameSC))).life - 1;
                    Object.Destroy(hpBar);
                    if (missil) {
                        Object.Destroy(missil.gameObject, 3f);
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
