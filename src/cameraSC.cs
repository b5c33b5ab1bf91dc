/*
 * Handles left clicks by raycasting from the main camera through the mouse. A hit on a "unit"
 * collider selects that object, and a later hit on "buildGround" sets the selected object's mobSC
 * target to the hit point.
 */
using UnityEngine;

[System.Serializable]
public class cameraSC : MonoBehaviour
{
	public GameObject unitSelected;
	public cameraSC ()
	{
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit = new RaycastHit ();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider && hit.collider.tag == "unit") {
					unitSelected = hit.collider.gameObject;
				}
				if (hit.collider && hit.collider.tag == "buildGround" && unitSelected) {
					((mobSC)unitSelected.GetComponent (typeof(mobSC))).target = hit.point;
				}
			}
		}
	}

	public virtual void Main ()
	{
	}
}
