/*
 * Shows full-screen help text in parts while time is paused, advancing with a next button and
 * reopening at game events. OnGUI stops time while help is open and restores it when help closes,
 * unless the game has ended or is paused. Update reopens the next part when its trigger fires, and
 * the constructor starts with help open.
 */
using UnityEngine;
[System.Serializable]
public class tutorialSC : MonoBehaviour {
	public GUISkin guiSKIN;
	public string[] helpT;
	public int helpN;
	public bool help;
	public int parti;
	public int[] partiMax;
	public GameObject spawnObj;
	public GameObject gameObj;

		public tutorialSC () {help=true;}
	// Use this for initialization
	public virtual void Start () {
	}
	
public virtual void OnGUI () {
		if(help){ 
			Time.timeScale =0;
			GUI.skin = guiSKIN;
			Rect actionsRect = new Rect();

			//font size
			guiSKIN.button.fontSize =  (int)(Screen.width/Screen.height + (Screen.width+Screen.height) *0.014f);
			//BOUTON ACTION
			//Boite
			actionsRect.width = Screen.width;
			actionsRect.height = Screen.height;
			actionsRect.x = 0;
			actionsRect.y = 0;
			GUI.Box(actionsRect, ""); 
			//text
			actionsRect.width = Screen.width*0.6f;
			actionsRect.height = Screen.height*1;
			actionsRect.x = Screen.width*0.5f -actionsRect.width/2 ;
			actionsRect.y = Screen.height*0.4f ;
			// Screen.width/Screen.height is integer division: at 1920x1080 it is 1, and 1 + 3000 *
			// 0.012 gives size 37.
			guiSKIN.label.fontSize =  (int)(Screen.width/Screen.height + (Screen.width+Screen.height) *0.012f);
			// Le texte
			GUI.Label(actionsRect, helpT[helpN]);
			//next
			actionsRect.width = Screen.height*0.15f;
			actionsRect.height = Screen.height*0.15f;
			actionsRect.x = Screen.width*0.5f -actionsRect.width/2 ;
			actionsRect.y = Screen.height*0.7f -actionsRect.height/2 ;
			// partiMax holds the last text index of each part. Past it the help closes, helpN
			// steps to the next part's first text and parti moves on.
			if(GUI.Button(actionsRect, "[next]"))
				if(helpN < partiMax[parti])
					helpN ++;
				else{
					help =false;
					if(parti < partiMax.Length){
					if(helpN < helpT.Length-1)
						helpN ++;
					parti++;
					}	
			}
		}else if(!(GetComponent(typeof(endGameSC)) as endGameSC).endGame &&  !(GetComponent(typeof(gameMenuSC)) as gameMenuSC).pause)
			Time.timeScale =1;
	}
	
	public virtual void Update () {
		//new help
		if(GameObject.FindGameObjectWithTag("tower") && parti == 1)
			help=true;
				
		if((spawnObj.GetComponent(typeof(spawnMob)) as spawnMob).Wawe ==1 && parti == 2)
			help=true;
				
		// Selecting a tower jumps straight to part 3, even if earlier parts were never shown.
		if((gameObj.GetComponent(typeof(gameSC)) as gameSC).towerSelect && parti <= 3){
			parti = 3;
			help = true;
		}
		if((spawnObj.GetComponent(typeof(spawnMob)) as spawnMob).Wawe ==3 && parti == 4)
			help=true;
	}
public virtual void  Main (){}
}
