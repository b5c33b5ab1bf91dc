/*
 * Draws the level-select screen with immediate-mode GUI while enable is true, a flag that mainMenu
 * sets. Arrow buttons step lvlSelect through 0 to 17, and the centre shows that level's picture
 * and number. The play button stores lvlSelect + 1 as loadLevel in PlayerPrefs and then loads the
 * loadingLevel scene. A slider sets the difficulty between 0.8 and 1.6; it is labelled by band and
 * saved to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class lvlsManagerSC : MonoBehaviour
{
	public int[] lvls;
	public int lvlSelect;
	public int worldSelect = -1;
	public GUISkin guiSKIN;
	public GUISkin guiSKINworld;
	public GUISkin guiSKINText1;
	public Texture[] buttonImg;
	public bool enable;
	public float difficulte;
	public int lvlDeblock;

	public virtual void Start ()
	{
		// A stored 0 is treated as unset, so the difficulty defaults to 1.
		if (PlayerPrefs.GetFloat ("difficulte") != 0) {
			difficulte = PlayerPrefs.GetFloat ("difficulte");
		}
		else {
			difficulte = 1;
		}
		// lvlDeblock is the highest level index past the first four that play will accept.
		if (PlayerPrefs.GetInt ("lvlDeblock") != 0) {
			lvlDeblock = PlayerPrefs.GetInt ("lvlDeblock");
		}
		else {
			lvlDeblock = 0;
		}
	}

	public virtual void OnGUI ()
	{
		if (enable) {
			GUI.skin = guiSKINworld;
			Rect r = new Rect ();
			// Screen.width / Screen.height is integer division. On a 1920x1080 screen it gives 1,
			// so the arrow size is 1 * 3000 * 0.06 = 180 pixels; on a portrait screen the factor
			// is 0.
			r.width = Screen.width / Screen.height * (Screen.width + Screen.height) * 0.06f;
			r.height = Screen.width / Screen.height * (Screen.width + Screen.height) * 0.06f;
			guiSKIN.button.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.014f);
			r.x = Screen.width * 0.4f - r.width / 2;
			r.y = Screen.height * 0.45f - r.height / 2;
			// Each arrow is drawn only when a step is possible, so there is no left arrow at index
			// 0 and no right arrow at 17.
			if (lvlSelect > 0 && GUI.Button (r, "<")) {
				if (lvlSelect > 0) {
					lvlSelect--;
				}
			}
			r.x = Screen.width * 0.8f - r.width / 2;
			r.y = Screen.height * 0.45f - r.height / 2;
			if (lvlSelect < 17 && GUI.Button (r, ">")) {
				if (lvlSelect < 17) {
					lvlSelect++;
				}
			}
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.15f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.1f;
			r.x = Screen.width * 0.6f - r.width / 2;
			r.y = Screen.height * 0.45f - r.height / 2;
			// buttonImg needs an entry for every index from 0 to 17.
			GUI.DrawTexture (r, buttonImg[lvlSelect], ScaleMode.StretchToFill, false, 1f);
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.07f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.05f;
			r.x = Screen.width * 0.6f - r.width / 2;
			r.y = Screen.height * 0.67f - r.height / 2;
			if (GUI.Button (r, "play")) {
				// Indices 0 to 3 always load. Later levels need fullversion set to 1 and
				// lvlDeblock at least lvlSelect; otherwise the click does nothing.
				if (lvlSelect < 4) {
					PlayerPrefs.SetInt ("loadLevel", lvlSelect + 1);
					Application.LoadLevel ("loadingLevel");
				}
				else {
					if (PlayerPrefs.GetInt ("fullversion") == 1 && lvlDeblock >= lvlSelect) {
						PlayerPrefs.SetInt ("loadLevel", lvlSelect + 1);
						Application.LoadLevel ("loadingLevel");
					}
				}
			}
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.15f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.02f;
			r.x = Screen.width * 0.6f - r.width / 2;
			r.y = Screen.height * 0.337f - r.height / 2;
			// "Lock" marks levels past the first four that lie beyond lvlDeblock.
			if (lvlSelect > lvlDeblock && lvlSelect > 3) {
				guiSKIN.box.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.012f);
				GUI.Box (r, "Lock");
			}
			r.y = Screen.height * 0.2f - r.height / 2;
			if (lvlSelect >= 4 && PlayerPrefs.GetInt ("fullversion") == 0) {
				guiSKIN.box.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.012f);
				GUI.Box (r, "you need full version");
			}
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.08f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.02f;
			r.x = Screen.width * 0.6f - r.width / 2;
			r.y = Screen.height * 0.23f;
			guiSKIN.box.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.012f);
			// The number is shown one-based, so lvlSelect 0 reads "lvl 1".
			GUI.Box (r, "lvl " + (lvlSelect + 1));
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.17f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.015f;
			r.x = Screen.width * 0.6f - r.width / 2;
			r.y = Screen.height * 0.1f;
			// The slider clamps difficulte to 0.8 through 1.6, so the noob band in practice starts
			// at 0.8. Inferno shows only at exactly 1.6, the slider's right end.
			difficulte = GUI.HorizontalSlider (r, difficulte, 0.8f, 1.6f);
			GUI.skin = guiSKINText1;
			r.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.3f;
			r.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.03f;
			guiSKIN.label.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.012f);
			if (difficulte >= 0.65f && difficulte < 1) {
				r.x = Screen.width * 0.7f - r.width / 2;
				r.y = Screen.height * 0.05f;
				GUI.Label (r, "Difficulty : noob");
			}
			if (difficulte >= 1 && difficulte < 1.3f) {
				r.x = Screen.width * 0.7f - r.width / 2;
				r.y = Screen.height * 0.05f;
				GUI.Label (r, "Difficulty : normal");
			}
			if (difficulte >= 1.3f && difficulte < 1.6f) {
				r.x = Screen.width * 0.7f - r.width / 2;
				r.y = Screen.height * 0.05f;
				GUI.Label (r, "Difficulty : hard");
			}
			if (difficulte == 1.6f) {
				r.x = Screen.width * 0.7f - r.width / 2;
				r.y = Screen.height * 0.05f;
				GUI.Label (r, "Difficulty : inferno");
			}
			// The value is written on every GUI event while the screen is enabled, not only when
			// it changes.
			PlayerPrefs.SetFloat ("difficulte", difficulte);
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
