using UnityEngine;

[System.Serializable]
public class missilMobs : MonoBehaviour {
    public int dmg; 
	public float speed;
	public float life;
	public float lifeM;
	public bool autoGuide;
	private Transform myTransform; //this transform
	public Transform target; //position of target
	public GameObject explosePrefab;

	void Start () {
		// Life is reset to lifeM each time the missile starts, so every launch begins with a full
		// lifetime.
		life = lifeM;
		}
	void Awake () {
    // The transform is cached here so Update does not have to look it up every frame.
    myTransform = transform; //at instantiation setz our transform to our reference to our transform

	}

	void OnTriggerEnter (Collider other) {

	// A tower hit takes dmg from the tower's hp before the missile is turned off. Only tower and
	// buildGround tags trigger anything.
	if (other.collider.tag=="tower"){
	other.GetComponent<towerSC>().hp -= dmg; 
	death ();

	if (explosePrefab)
					{
					GameObject expl = Instantiate (explosePrefab, transform.position, transform.rotation) as GameObject;
					// The explosion effect is removed 3 seconds after it spawns.
					Destroy (expl.gameObject, 3);
					}
		}
	if (other.collider.tag=="buildGround"){
	death ();
	
	if (explosePrefab)
					{
					GameObject expl = Instantiate (explosePrefab, transform.position, transform.rotation) as GameObject;
					Destroy (expl.gameObject, 3);
					}
		}
	}

	public void death () {
	// Life is reset and the object is turned off rather than destroyed, so the same missile can be
	// switched on again.
	life = lifeM;
    gameObject.active = false;
	}

	void Update () {
	// Local forward is turned into world space, and scaling by deltaTime makes speed a distance
	// per second.
	var missileVelocity = myTransform.TransformDirection (Vector3.forward); //We get our transform's direction.

	myTransform.position += missileVelocity * speed * Time.deltaTime; //We set the position of our transform to equal
	//the converted time placed for all framerate and our direction and our speed which we can assign in
	//the inspector.

	if (autoGuide && target) transform.LookAt (new Vector3(target.position.x, target.position.y+0.5f, target.position.z));
	//If in the inspector, we checked autoGuide on, this checks if "target" has anything assigned to it. If it has something
	//assigned to it, this function calls the function in our transform to do something called LookAt towards our
	//target's position. We make sure to add slightly to our target y position because otherwise the missile would
	//never go straight forward if the target was a plane or the ground. So it head slightly upwards to it's target at
	//all times.
		life = Mathf.MoveTowards (life, 0, Time.deltaTime);
		if (life==0){
		life = lifeM;
		death ();  
		gameObject.active = false;
		}
	}
}
