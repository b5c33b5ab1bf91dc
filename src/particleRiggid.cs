/*
 * When a particle hits an object whose tag is listed in tags, plays this object's audio and takes
 * 15 hp from a tower or unit target.
 */
using UnityEngine;

[System.Serializable]
public class particleRiggid : MonoBehaviour
{
public string[] tags;
void OnParticleCollision (GameObject other) {
for (int i = 0; i < tags.Length; i++) 
	{
		if (other.CompareTag (tags[i]))
		{
		audio.Play();
			if(other.tag == "tower")
		other.GetComponent<towerSC>().hp -= 15;
			if(other.tag == "unit")
		other.GetComponent<unitSC>().hp -= 15;
		}					
	}		
}
}
