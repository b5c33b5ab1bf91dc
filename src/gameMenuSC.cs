/*
 * Draws a pause button in the bottom-right corner and, while paused, a full-screen menu to reach
 * the main menu, restart or resume. It relies on an endGameSC on the same object to tell whether a
 * zero time scale belongs to the end screen.
 */
using UnityEngine;
[System.Serializable]
public class gameMenuSC : MonoBehaviour {

	// Use this for initialization
public bool pause;
public GUISkin guiSKIN;
	
	void Start () {
	
	}
	
	void OnGUI () {

	GUI.skin = guiSKIN;
	

	Rect MyMenu = new Rect();

	// The size comes from the screen size, so 1920x1080 gives 1 + 3000 * 0.06 = 181 pixels wide.
	MyMenu.width = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.06f;
	MyMenu.height = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.035f;
	MyMenu.x = Screen.width - MyMenu.width ;
	MyMenu.y = Screen.height - MyMenu.height;
	guiSKIN.button.fontSize = (int)(Screen.width/Screen.height + (Screen.width + Screen.height) * 0.011f);
	// Time is 0 while paused, so this button cannot unpause, and only resume does.
	if (GUI.Button(MyMenu, "pause") && Time.timeScale != 0) pause = !pause;
	
	
	if (pause)
		{
		// Time is set to 0 on every frame while paused and put back to 1 once the pause ends, unless
		// the level has ended.
		Time.timeScale = 0;
		MyMenu.width = Screen.width;
		MyMenu.height = Screen.height;
		MyMenu.x = 0;
		MyMenu.y = 0;
		GUI.Box(MyMenu, "");
			
		MyMenu.width = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.08f;
		MyMenu.height = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.046f;
		MyMenu.x = Screen.width/2 - MyMenu.width / 2;
		MyMenu.y = Screen.height * 0.2f;
		if (GUI.Button(MyMenu, "main menu"))
		{
			// Level 0 is passed to the loadingLevel scene through PlayerPrefs.
			PlayerPrefs.SetInt("loadLevel", 0);
			Application.LoadLevel("loadingLevel");
		}
		MyMenu.y = Screen.height * 0.4f;
		if (GUI.Button(MyMenu, "restart")) Application.LoadLevel(Application.loadedLevel);
		MyMenu.y = Screen.height * 0.6f;
		if (GUI.Button(MyMenu, "resume")) pause = !pause;
		}
		
		else if (Time.timeScale == 0 && !(GetComponent(typeof(endGameSC)) as endGameSC).endGame) Time.timeScale = 1;
	}


	void Update () {
	
	}

}
