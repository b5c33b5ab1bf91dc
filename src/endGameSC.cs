/*
 * Decides when a level ends and draws the end screen. Update sets endGame with win false when the
 * gameSC life reaches zero. It sets endGame with win true once the spawner is on its last wave
 * index, nextWaweTime is non-zero and no object tagged unit remains. OnGUI then freezes time and
 * shows a victory or defeat image, with buttons that reload the level or pass a level index to the
 * loadingLevel scene through PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class endGameSC : MonoBehaviour {
public GUISkin guiSKIN;
public bool endGame;  
public GameObject gameObj; 
public bool win; 
public Texture imgWin; 
public Texture imgDef;  
public GameObject spawnerObj; 


void Start () {

}

void OnGUI () {

if (endGame)  {
	// This is set on every frame while the level has ended, and gameMenuSC reads endGame so that
	// it won't restore the time scale.
	Time.timeScale = 0;
	//** Setup the GUI skin to be used **//
	GUI.skin = guiSKIN;
	
	//** create a rect for where the Menu will be and what size it will be **//
	Rect MyMenu = new Rect();
	//** Draw a background so text is clearer to read **//
	MyMenu.width = Screen.width;
	MyMenu.height = Screen.height;
	MyMenu.x = 0;
	MyMenu.y = 0;
	GUI.Box(MyMenu, "");
	MyMenu.x = Screen.width * 0.5f - MyMenu.width/2;
	MyMenu.y = Screen.height * 0.5f - MyMenu.height/2;
	// At 1920x1080 the integer ratio is 1, plus 3000 * 0.012, which gives a 37 point font.
	guiSKIN.label.fontSize = (int)(Screen.width/Screen.height + (Screen.width + Screen.height) * 0.012f);
	if (win){

	MyMenu.width = Screen.width*0.5f;
	MyMenu.height = Screen.height*0.5f;
	MyMenu.x = Screen.width * 0.5f - MyMenu.width/2;
	MyMenu.y = Screen.height * 0.5f - MyMenu.height/2;
	GUI.DrawTexture(MyMenu, imgWin, ScaleMode.ScaleToFit, true, 6);
	
	}
	else{
	MyMenu.width = Screen.width*0.18f;
	MyMenu.height = Screen.height*0.18f;
	MyMenu.x = Screen.width * 0.5f - MyMenu.width/2;
	MyMenu.y = Screen.height * 0.5f - MyMenu.height/2;
	GUI.DrawTexture(MyMenu, imgDef, ScaleMode.ScaleToFit, true, 2);
	}
	// Buttons are square, so 1920x1080 gives 1 + 3000 * 0.05 = 151 pixels a side.
	MyMenu.width = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.05f;
	MyMenu.height = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.05f;
	if (!win){
	MyMenu.x = Screen.width * 0.5f - MyMenu.width*1.2f;
	MyMenu.y = Screen.height * 0.6f - MyMenu.height/2;
	guiSKIN.button.fontSize = (int)(Screen.width/Screen.height + (Screen.width + Screen.height) * 0.011f);
	if (GUI.Button(MyMenu, "restart")){
	Application.LoadLevel(Application.loadedLevel);
	PlayerPrefs.Save ();
	}
	MyMenu.x = Screen.width * 0.5f + MyMenu.width/4;
	MyMenu.y = Screen.height * 0.6f - MyMenu.height/2;
	if (GUI.Button(MyMenu, "exit")){
	PlayerPrefs.SetInt("loadLevel", 0);
			Application.LoadLevel("loadingLevel");
			PlayerPrefs.Save ();
	}
	}
	else {
	MyMenu.x = Screen.width * 0.5f - MyMenu.width/2;
	MyMenu.y = Screen.height * 0.6f - MyMenu.height/2;
	// The unlocked level index only ever grows.
	if (PlayerPrefs.GetInt("lvlDeblock") < Application.loadedLevel) PlayerPrefs.SetInt ("lvlDeblock", Application.loadedLevel);
	if (GUI.Button(MyMenu, "next")){
			PlayerPrefs.SetInt("loadLevel", Application.loadedLevel+1);
			Application.LoadLevel("loadingLevel");
			PlayerPrefs.Save ();
	}
	if (GUI.Button(MyMenu, "next")){
			PlayerPrefs.SetInt("loadLevel", Application.loadedLevel+1);
			Application.LoadLevel("loadingLevel");
			PlayerPrefs.Save ();
	}
	}
	}
}

void Update () {
if (gameObj.GetComponent<gameSC>().life <= 0) {
	endGame = true; win = false;}
// This is checked after the defeat test, so a frame that meets both conditions ends as a win.
if (spawnerObj.GetComponent<spawnMob>().Wawe == spawnerObj.GetComponent<spawnMob>().WaweCount-1 && spawnerObj.GetComponent<spawnMob>().nextWaweTime != 0 && !GameObject.FindGameObjectWithTag("unit")) {
 endGame = true; win = true;}
}
}
