using UnityEngine;
[System.Serializable]
public class arbreRotSC : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Each tree gets a uniform scale from 0.8 to 1.2 and a whole-degree Y turn from 0 to 359, so
	// copies look different.
	float size = Random.Range (0.8f, 1.2f);
	int turn = Random.Range(0, 360); 
	Vector3 rot = transform.eulerAngles;
	rot.y = turn; 
	transform.eulerAngles = rot;
	transform.localScale = new Vector3(size, size, size);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
