using UnityEngine;
[System.Serializable]
public class colorBuildSC : MonoBehaviour {
public Transform par; 
	// Use this for initialization
	void Start () {
	par = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
	// The parent's _TintColor is copied every frame, so this renderer follows tint changes made on
	// the parent.
	Color col = par.GetComponent<Renderer>().material.GetColor("_TintColor");
	renderer.material.SetColor("_TintColor", col);
	}
}
