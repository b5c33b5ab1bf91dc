/*
 * Loading screen that frees unused assets on start. On its first Update it shows the sprite for
 * the saved loadLevel number and loads the scene with that index.
 */
using UnityEngine;

[System.Serializable]
public class loadingLevelSC : MonoBehaviour
{
	public Sprite[] texturesLVL;
	public GameObject img;
	public loadingLevelSC ()
	{
	}

	public virtual void Start ()
	{
		Resources.UnloadUnusedAssets ();
	}

	public virtual void Update ()
	{
		// Level n uses sprite n - 1. A stored value of 0 or less falls back to the first sprite.
		if (PlayerPrefs.GetInt ("loadLevel") > 0) {
			((SpriteRenderer)img.GetComponent (typeof(SpriteRenderer))).sprite = texturesLVL[PlayerPrefs.GetInt ("loadLevel") - 1];
		}
		else {
			((SpriteRenderer)img.GetComponent (typeof(SpriteRenderer))).sprite = texturesLVL[0];
		}
		Application.LoadLevel (PlayerPrefs.GetInt ("loadLevel"));
	}

	public virtual void Main ()
	{
	}
}
