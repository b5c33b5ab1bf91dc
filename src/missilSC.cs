/*
 * Moves a projectile forward at speed each frame. It deactivates when its life runs out or when
 * its trigger touches a unit or buildGround; hitting a unit first passes dmg and dmgType to that
 * unit's dmgCalcul. When activeTimeStart is nonzero, the early part of that countdown points it
 * upward at random angles. Once the countdown reaches zero, it turns toward the target unit's
 * targetObj. death resets life and the countdown before deactivating, so a reactivated object
 * starts fresh.
 */
using UnityEngine;

[System.Serializable]
public class missilSC : MonoBehaviour
{
	public Transform target;
	public int dmg;
	public string dmgType = "low";
	public float speed;
	public float tournSpeed;
	public Transform rotatAngl;
	public float life;
	public float lifeM;
	public GameObject particles;
	private Transform myTransform;
	public float activeTime;
	public float activeTimeStart;
	public bool autoGuide;

	public virtual void Start ()
	{
		activeTime = activeTimeStart;
		life = lifeM;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.collider.tag == "unit") {
			((unitSC)other.GetComponent (typeof(unitSC))).dmgCalcul (dmg, dmgType);
			death ();
		}
		if (other.collider.tag == "buildGround") {
			death ();
		}
	}

	public virtual void death ()
	{
		life = lifeM;
		activeTime = activeTimeStart;
		if (particles) {
			GameObject part = (GameObject)Object.Instantiate (particles, this.transform.position, this.transform.rotation);
			// The spawned effect is destroyed after 3 seconds.
			Object.Destroy (part.gameObject, 3);
		}
		this.gameObject.active = false;
	}

	public virtual void Awake ()
	{
		myTransform = this.transform;
	}

	public virtual void Update ()
	{
		// An activeTimeStart of 0 turns off both the launch scatter and the homing, so the missile
		// flies straight.
		if (activeTimeStart != 0) {
			activeTime = Mathf.MoveTowards (activeTime, 0, Time.deltaTime);
			// MoveTowards stops exactly at 0, so homing starts as soon as the countdown runs out.
			if (target && activeTime == 0) {
				rotatAngl.LookAt (((unitSC)target.GetComponent (typeof(unitSC))).targetObj);
				Vector3 angles = myTransform.eulerAngles;
				// Each axis turns by at most tournSpeed * deltaTime degrees per frame, taking the
				// shorter way round.
				angles.x = Mathf.MoveTowardsAngle (myTransform.eulerAngles.x, rotatAngl.eulerAngles.x, tournSpeed * Time.deltaTime);
				myTransform.eulerAngles = angles;
				angles = myTransform.eulerAngles;
				angles.y = Mathf.MoveTowardsAngle (myTransform.eulerAngles.y, rotatAngl.eulerAngles.y, tournSpeed * Time.deltaTime);
				myTransform.eulerAngles = angles;
				angles = myTransform.eulerAngles;
				angles.z = Mathf.MoveTowardsAngle (myTransform.eulerAngles.z, rotatAngl.eulerAngles.z, tournSpeed * Time.deltaTime);
				myTransform.eulerAngles = angles;
			}
			// While more than 80% of activeTimeStart remains (for example, the first 0.4 s of a 2
			// s start), the missile and its aim helper are reset every frame. Each gets a pitch of
			// -95 to -104 and a yaw and roll from -60 to 59.
			if (activeTime > activeTimeStart * 0.8f) {
				Vector3 ownAngles = this.transform.eulerAngles;
				ownAngles.x = -95 - Random.Range (0, 10);
				this.transform.eulerAngles = ownAngles;
				Vector3 aimAngles = rotatAngl.eulerAngles;
				aimAngles.x = -95 - Random.Range (0, 10);
				rotatAngl.eulerAngles = aimAngles;
				ownAngles = this.transform.eulerAngles;
				ownAngles.z = Random.Range (-60, 60);
				this.transform.eulerAngles = ownAngles;
				aimAngles = rotatAngl.eulerAngles;
				aimAngles.z = Random.Range (-60, 60);
				rotatAngl.eulerAngles = aimAngles;
				ownAngles = this.transform.eulerAngles;
				ownAngles.y = Random.Range (-60, 60);
				this.transform.eulerAngles = ownAngles;
				aimAngles = rotatAngl.eulerAngles;
				aimAngles.y = Random.Range (-60, 60);
				rotatAngl.eulerAngles = aimAngles;
			}
		}
		// life counts down in seconds. At zero the missile goes through death, which spawns its
		// effect.
		life = Mathf.MoveTowards (life, 0, Time.deltaTime);
		if (life == 0) {
			life = lifeM;
			activeTime = activeTimeStart;
			death ();
			this.gameObject.active = false;
		}
		Vector3 forwardV3 = myTransform.TransformDirection (Vector3.forward);
		myTransform.position = myTransform.position + forwardV3 * speed * Time.deltaTime;
	}

	public virtual void Main ()
	{
	}
}
