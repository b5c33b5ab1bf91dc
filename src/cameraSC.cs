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
			RaycastHit hit;
			hit = new RaycastHit ();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				// Clicking a unit selects it; clicking ground then sends the selected unit to the
				// clicked point.
				if (((bool)hit.collider) && ((Component)hit.collider).tag == "unit") {
					unitSelected = ((Component)hit.collider).gameObject;
				}
				if (((bool)hit.collider) && ((Component)hit.collider).tag == "buildGround" && ((bool)unitSelected)) {
					((mobSC)unitSelected.GetComponent (typeof(mobSC))).target = hit.point;
				}
			}
		}
	}

	public virtual void Main ()
	{
	}
}
