/*
 * Starts with no submenu open. MenuButt opens options and MenuPlay opens level select, and each
 * Update turns the chosen script's enable on and the other's off. On the first launch, Awake
 * stores default sound and shadow settings; later launches apply the saved volume.
 */
using UnityEngine;

[System.Serializable]
public class mainMenu : MonoBehaviour
{
	public GUISkin guiSKIN;
	public GUIText[] buttonText;
	public string[] buttonT;
	public float openPanel;
	public Texture[] buttonImg;
	public bool buildPanel;
	public int menu;
	public optionsSC optionsSCRIPT;
	public lvlsManagerSC lvlManager;
	public float difficulte;

	public virtual void Start ()
	{
		// -1 matches neither 0 nor 1, so both submenus stay disabled until a button sets menu.
		menu = -1;
		difficulte = PlayerPrefs.GetFloat ("difficulte");
	}

	public virtual void MenuButt ()
	{
		menu = 1;
	}

	public virtual void MenuPlay ()
	{
		menu = 0;
	}

	public virtual void Awake ()
	{
		// Only the first launch stores the default volume and shadows; later launches keep the saved
		// options.
		if (PlayerPrefs.GetInt ("firstLaunch") == 0) {
			PlayerPrefs.SetFloat ("soundVolum", 5);
			PlayerPrefs.SetFloat ("shadowQuality", 0);
			PlayerPrefs.SetInt ("firstLaunch", 1);
		}
		else {
			// The stored volume is divided by 10, so the default 5 gives a listener volume of 0.5.
			AudioListener.volume = PlayerPrefs.GetFloat ("soundVolum") / 10;
		}
	}

	public virtual void OnGUI ()
	{
	}

	public virtual void Update ()
	{
		if (menu == 1) {
			optionsSCRIPT.enable = true;
		}
		else {
			optionsSCRIPT.enable = false;
		}
		if (menu == 0) {
			lvlManager.enable = true;
		}
		else {
			lvlManager.enable = false;
		}
	}

	public virtual void Main ()
	{
	}
}
