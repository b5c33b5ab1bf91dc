/*
 * Floating score text stays anchored at the world spot recorded in Start, drifts up as targY falls
 * 50 pixels per second, and fades as GetHitEffect climbs.
 */
using UnityEngine;

[System.Serializable]
public class pointSC : MonoBehaviour
{
public float Point = 0.0f;
private float GetHitEffect = 0.0f;
private float targY;
private Vector3 PointPosition;
public string pt;
public GUISkin PointSkin;
public float fontS = 0.025f;
public Color colorT;
public bool destroy;


void Start()
{
	PointPosition = transform.position;
}
void OnGUI()
{	
	Vector3 ScreenPos = Camera.main.WorldToScreenPoint(PointPosition);

	// Alpha stays at 1 or above until GetHitEffect passes 50, at 2.5 seconds with 20 per second,
	// and reaches 0 at 57, about 2.85 seconds.
	GUI.color = new Color(colorT.r,colorT.g,colorT.b,1-(GetHitEffect-50)/7);
GUI.skin = PointSkin;
GUI.skin.label.fontSize = (int)((Screen.width + Screen.height) * fontS);
	// GUI y runs down while screen y runs up, hence the subtraction, and a negative targY moves
	// the label upward.
	GUI.Label( new Rect(ScreenPos.x - 10, Screen.height*0.903f - ScreenPos.y + targY, 77,60) , pt + Point.ToString ("G7"));
	
}
void Update () 
{

targY -= Time.deltaTime*50;
GetHitEffect += Time.deltaTime*20;
if(destroy)
Destroy(gameObject,3);

}
}
