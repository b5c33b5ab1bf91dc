/*
 * Options panel: while enable is set, OnGUI draws sliders for sound volume (0 to 10) and shadow
 * quality (0 to 1), with labels sized from the screen dimensions. Update writes both values to
 * PlayerPrefs every frame, then sets AudioListener.volume from the stored volume divided by 10.
 * Start reads the saved values back, so the sliders open where they were left; a missing key reads
 * as 0.
 */
using UnityEngine;

[System.Serializable]
public class optionsSC : MonoBehaviour
{
	public float soundVolum;
	public float shadowQuality;
	public float imgQuality;
	public GUISkin guiSKIN;
	public bool enable;
	
	void Start()
	{
	soundVolum = PlayerPrefs.GetFloat("soundVolum");
	shadowQuality = PlayerPrefs.GetFloat("shadowQuality");
	}
	 
	void OnGUI () 
	{
		if(enable)
		{
		GUI.skin = guiSKIN;
		Rect rect = new Rect();
		// Screen.width/Screen.height is integer division, so a 1920x1080 screen adds 1, and the
		// width is 1 + 3000*0.17 = 511 pixels.
		rect.width = Screen.width/Screen.height  + (Screen.width + Screen.height) * 0.17f ;
		rect.height = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.015f ;		
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.3f;		
		soundVolum = GUI.HorizontalSlider (rect,soundVolum, 0.0f, 10.0f);
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.45f;
		rect.height = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.03f ;
		guiSKIN.label.fontSize = (int)(Screen.width/Screen.height + (Screen.width + Screen.height) * 0.012f) ;
		shadowQuality =GUI.HorizontalSlider (rect,shadowQuality, 0.0f, 1.0f);
		rect.width = Screen.width/Screen.height + (Screen.width + Screen.height) * 0.3f ;

		// The shadow labels split the slider range: exactly 0 shows non, up to 0.5 shows low,
		// below 1 shows medium, and exactly 1 shows best.
		if(shadowQuality == 0)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.5f;
		GUI.Label(rect,"Shadow quality : non"); 
		}
		if(shadowQuality > 0 && shadowQuality <=0.5f)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.5f;
		GUI.Label(rect,"Shadow quality : low"); 
		}		
		if(shadowQuality > 0.5f && shadowQuality < 1.0f)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.5f;
		GUI.Label(rect,"Shadow quality : medium"); 
		}	
		if(shadowQuality == 1)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.5f;
		GUI.Label(rect,"Shadow quality : best"); 
		}				
		if(soundVolum == 0)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.34f;
		GUI.Label(rect,"Sound volume : mute"); 
		}
		if(soundVolum > 0)
		{
		rect.x = Screen.width*0.4f;
		rect.y = Screen.height*0.34f;
		// The slider runs from 0 to 10, so a value of 7.4 rounds to 7 and shows as 0.7, the same
		// scale Update gives the listener.
		GUI.Label(rect,"Sound volume : " + Mathf.Round(soundVolum)/10); 	
		}	
		}	
	}    


void Update()
{
		if(enable)
		{
		PlayerPrefs.SetFloat("soundVolum",soundVolum);	
		PlayerPrefs.SetFloat("shadowQuality",shadowQuality);		
		}
		// This runs even when the panel is hidden, so the saved volume is applied every frame
		// whatever enable is.
		AudioListener.volume = PlayerPrefs.GetFloat("soundVolum")/10;
}



}
