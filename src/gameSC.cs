/*
 * Runs the tower-defence HUD and the player's input. OnGUI draws the top bar, the sliding build
 * panel and the cash, life and wave labels. Update drags a ghost tower under the pointer, checks
 * its footprint, selects ground or a tower on release, and pans and clamps the main camera. A
 * panel button press creates the ghost in towerPrebuild and sets choosTower and costTower; Update
 * then tints the ghost by canBuild and, on mouse release, calls building, which spends gold and
 * spawns the real prefab at selectPoint. The select string, towerSelect and infoOBJ share
 * selection state with towerSC components, and moveCam keeps a finished touch drag from counting
 * as a selection.
 */
using UnityEngine;
using System;
[System.Serializable]
public class gameSC : MonoBehaviour{

/// <summary>
/// Indexed in parallel with towersPrebuild, towerPrice and towerImg by tower index; the build panel
/// reads entries 0 to towersNmbr - 1, so each array needs at least towersNmbr items.
/// </summary>
public GameObject[] towersPrefabs;
public GameObject[] towersPrebuild;
public int[] towerPrice;
public Texture[] towerImg;
public string[] towerName;
public GUIText[] priceT;
public int choosTower;
public Vector3 selectPoint;
public float gold;
public int costTower;
public GUIText fpsText;
public Transform towerSelect;
/// <summary>
/// Selection state, holding "non", "ground" or "tower"; Update clears the selected tower and hides
/// its info whenever the value is not "tower".
/// </summary>
public string select;
private Camera cam;
private GameObject towerModif;
private Transform myTransform;
public GameObject towerPrebuild;
public bool moveCam;
public GameObject infoOBJ;
public Transform selectObj;
public GUISkin guiSKIN;
public Texture buildButtonImg;
public bool buildPanel;
/// <summary>
/// Animated toward 1 or 0 in OnGUI to follow buildPanel; it scales the panel button positions and
/// the alpha of the price labels.
/// </summary>
public float openPanel;
/// <summary>
/// Set by the footprint check while the ghost is dragged and cleared when a panel button is
/// pressed, so building refuses until the ghost has been over valid ground.
/// </summary>
public bool canBuild;
public int life;
public Light lightObj;
public int towersNmbr;
public Transform downMapObst;
public Transform leftMapObst;
public Transform upMapObst;
public Transform rightMapObst;
/// <summary>
/// Screen size cached in OnGUI and used by the camera clamp in Update.
/// </summary>
public float xScreen;
public float zScreen;
public Texture interTexture;
public spawnMob spawnScript;

public gameSC() {
	select = "non";
	life = 10;
}

void Start() {
	cam = Camera.main;
	fpsText.gameObject.active = false;
	Instantiate(Resources.Load("musick", typeof(GameObject)));
}

void Awake() {
	myTransform = transform;
	// A stored volume of 5 gives a listener volume of 0.5.
	AudioListener.volume = PlayerPrefs.GetFloat("soundVolum") / 10;
	
	// A value of 0 selects vertex-lit rendering and quality level 0; above 0 up to 0.5 gives level
	// 1, above 0.5 and below 1 gives level 2, and exactly 1 gives level 3, all with deferred
	// lighting; above 1, deferred lighting is set and the level is left as it was.
	float shadowQuality = PlayerPrefs.GetFloat("shadowQuality");
	if(shadowQuality == 0){
		Camera.main.renderingPath = RenderingPath.VertexLit;
		QualitySettings.SetQualityLevel(0);
	}else{
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
	}
	
	if(shadowQuality > 0 && shadowQuality <= 0.5f) QualitySettings.SetQualityLevel(1);
	if(shadowQuality > 0.5f && shadowQuality < 1) QualitySettings.SetQualityLevel(2);
	if(shadowQuality == 1) QualitySettings.SetQualityLevel(3);
}

void OnGUI() {
	GUI.skin = guiSKIN;
	Rect guiRect = new Rect();
	xScreen = Screen.width;
	zScreen = Screen.height;
	GUI.DrawTexture(new Rect(0, 0, xScreen, zScreen * 0.07f), interTexture, ScaleMode.StretchToFill, false, 1f);
	
	// Screen.width / Screen.height is integer division, so at 1920x1080 it adds 1 to 3000 * 0.06,
	// giving a 181 pixel square button.
	guiRect.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.06f;
	guiRect.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.06f;
	guiRect.x = Screen.width * 0.02f;
	guiRect.y = Screen.height * 0.82f;
	
	#region build panel
	for(int i = 0; i < towersNmbr; i++){
		// Tower buttons appear once the panel is more than a tenth open and sit at multiples of
		// the button size, e.g. 181 and 362 pixels for the first two when fully open; presses are
		// ignored while paused.
		if(openPanel > 0.1f){
			guiRect.y = Screen.height * 0.82f;
			guiRect.x = guiRect.height * openPanel * (i + 1);
			if(GUI.RepeatButton(guiRect, towerImg[i]) && Time.timeScale != 0){
				// RepeatButton fires on every frame it is held, so the ghost is created only when
				// none exists, gold covers the price and the panel is almost fully open.
				if(!towerPrebuild && gold >= towerPrice[i] && openPanel > 0.9f){
					choosTower = i;
					costTower = towerPrice[i];
					towerPrebuild = (GameObject) Instantiate(towersPrebuild[choosTower], transform.position, towersPrebuild[choosTower].transform.rotation);
				}
				canBuild = false;
			}
		}
		
		// Price labels sit 0.61 of a button width after their buttons and take openPanel as alpha;
		// that alpha is written into the shared skin colour until the info section sets it to 0.7.
		guiRect.x = guiRect.height * openPanel * (i + 1.61f);
		guiRect.y = Screen.height * 0.9f;
		guiSKIN.label.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.018f);
		Color priceColor = guiSKIN.label.normal.textColor;
		priceColor.a = openPanel;
		guiSKIN.label.normal.textColor = priceColor;
		GUI.Label(guiRect, "" + towerPrice[i]);
	}
	
	// Opens twice as fast as it closes; a Lerp scaled by deltaTime approaches 0 or 1 without
	// landing on it exactly.
	if(buildPanel) openPanel = Mathf.Lerp(openPanel, 1, Time.deltaTime * 2);
	if(!buildPanel) openPanel = Mathf.Lerp(openPanel, 0, Time.deltaTime);
	
	guiRect.x = Screen.width * 0.02f;
	guiRect.y = Screen.height * 0.82f;
	if(GUI.Button(guiRect, buildButtonImg) && Time.timeScale != 0){
		buildPanel = !buildPanel;
		GetComponent<AudioSource>().Play();
	}
	#endregion
	
	#region info
	guiRect.width = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.5f;
	guiRect.height = Screen.width / Screen.height + (Screen.width + Screen.height) * 0.06f;
	guiRect.x = Screen.width * 0.01f;
	guiRect.y = Screen.height * 0.01f;
	Color infoColor = guiSKIN.label.normal.textColor;
	infoColor.a = 0.7f;
	guiSKIN.label.normal.textColor = infoColor;
	guiSKIN.label.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.017f);
	GUI.Label(guiRect, "Cash " + Mathf.RoundToInt(gold));
	
	guiRect.x = Screen.width * 0.8f;
	guiRect.y = Screen.height * 0.01f;
	guiSKIN.label.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.017f);
	GUI.Label(guiRect, "Life " + life);
	
	guiRect.x = Screen.width * 0.3f;
	guiRect.y = Screen.height * 0.01f;
	guiSKIN.label.fontSize = (int)(Screen.width / Screen.height + (Screen.width + Screen.height) * 0.017f);
	// The countdown shows only while the timer is nonzero, no object tagged unit exists and the
	// current wave is not the last; otherwise the next check shows just the wave number.
	if(spawnScript.nextWaweTime != 0 && !GameObject.FindGameObjectWithTag("unit") && spawnScript.Wawe < spawnScript.WaweCount - 1){
		GUI.Label(guiRect, "wave " + (spawnScript.Wawe + 1) + "/" + spawnScript.WaweCount + " next in " + Mathf.RoundToInt(spawnScript.nextWaweTime));
	}
	if(spawnScript.nextWaweTime == 0 || GameObject.FindGameObjectWithTag("unit") || spawnScript.Wawe == spawnScript.WaweCount - 1){
		GUI.Label(guiRect, "wave " + (spawnScript.Wawe + 1) + "/" + spawnScript.WaweCount);
	}
	#endregion
}

/// <summary>
/// Called by Update on mouse release while a ghost exists, after selectPoint has been set from that
/// same release; gold is checked again because it may have dropped since the ghost was made.
/// </summary>
public void building() {
	if(gold >= costTower && canBuild){
		gold -= costTower;
		select = "non";
		Instantiate(towersPrefabs[choosTower], selectPoint, towersPrefabs[choosTower].transform.rotation);
	}
}

void Update() {
	// Paused frames skip all placement, selection and camera handling.
	if(Time.timeScale == 0) return;
	
	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	RaycastHit hit;
	
	Vector2 fpsOffset = fpsText.pixelOffset;
	// The offset uses the font size from the previous frame, because the size is updated after it.
	fpsOffset.x = Screen.width - fpsText.fontSize * 10;
	fpsOffset.y = -Screen.height * 0.9f;
	fpsText.pixelOffset = fpsOffset;
	fpsText.fontSize = (int)((Screen.width + Screen.height) * 0.02f);
	
	#region placing
	if(Input.GetMouseButton(0) && towerPrebuild && Physics.Raycast(ray, out hit, 100)){
		moveCam = false;
		towerPrebuild.transform.position = hit.point;
		Renderer prebuildRenderer = towerPrebuild.GetComponent<Renderer>();
		
		if(hit.collider.tag == "buildGround"){
			// every point under the tower's footprint must be buildable ground
			Vector3 pos = towerPrebuild.transform.position;
			// Eight sample points 0.4 around the centre; each casts down 3.1 from 3 units above
			// the hit point, so the ground under every point must be tagged buildGround and lie no
			// more than 0.1 below the hit height.
			Vector2[] footprint = {
				new Vector2(-0.4f, 0), new Vector2(0.4f, 0),
				new Vector2(-0.4f, 0.4f), new Vector2(0.4f, 0.4f),
				new Vector2(-0.4f, -0.4f), new Vector2(0.4f, -0.4f),
				new Vector2(0, -0.4f), new Vector2(0, 0.4f)
			};
			bool onGround = true;
			foreach(Vector2 point in footprint){
				RaycastHit groundHit;
				if(!Physics.Raycast(new Vector3(pos.x + point.x, pos.y + 3, pos.z + point.y), -Vector3.up, out groundHit, 3.1f) || groundHit.collider.tag != "buildGround") onGround = false;
			}
			
			if(onGround){
				prebuildRenderer.material.SetColor("_TintColor", new Color(0, 1, 0, 0.2f));
				canBuild = true;
			}else{
				prebuildRenderer.material.SetColor("_TintColor", new Color(1, 0, 0, 0.2f));
				canBuild = false;
			}
		}else{
			prebuildRenderer.material.SetColor("_TintColor", new Color(1, 0, 0, 0.2f));
			canBuild = false;
		}
		
		// Pointing at the interface hides the ghost without destroying it.
		if(hit.collider.tag == "interface") towerPrebuild.active = false; else towerPrebuild.active = true;
	}
	#endregion
	
	#region selecting
	if(Input.GetMouseButtonUp(0)){
		// A release that ends a camera drag leaves the selection unchanged.
		if(Physics.Raycast(ray, out hit, 100) && !moveCam){
			if(hit.collider && hit.collider.tag == "buildGround"){
				selectPoint = hit.point;
				select = "ground";
			}
			if(hit.collider && hit.collider.tag != "buildGround" && hit.collider.tag != "interface") select = "non";
			// A tower being sold cannot be selected, nor any tower while a ghost is carried; the
			// previous tower's flag is cleared before the new one is set.
			if(hit.collider && hit.collider.tag == "tower" && !hit.collider.GetComponent<towerSC>().sell && !towerPrebuild){
				if(towerSelect) towerSelect.GetComponent<towerSC>().select = false;
				select = "tower";
				towerSelect = hit.collider.transform;
				towerSC selectedTower = towerSelect.GetComponent<towerSC>();
				selectedTower.select = true;
				selectedTower.infoOBJ = infoOBJ;
				selectObj.position = selectedTower.tower.transform.position;
			}
		}
		// This runs after the selection block, so selectPoint already holds the release point; the
		// ghost is destroyed whether or not a tower was built.
		if(towerPrebuild){
			building();
			Destroy(towerPrebuild.gameObject);
		}
	}
	
	// Once selection moves off towers, the tower's own flag is cleared and the info panel hidden;
	// selectObj then follows infoOBJ's visibility.
	if(select != "tower" && towerSelect){
		towerSelect.GetComponent<towerSC>().select = false;
		infoOBJ.active = false;
	}
	
	if(infoOBJ.active) selectObj.gameObject.active = true; else selectObj.gameObject.active = false;
	#endregion
	
	#region camera
	for(int i = 0; i < Input.touchCount; i++){
		Ray touchRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
		RaycastHit touchHit;
		if(Physics.Raycast(touchRay, out touchHit, 100f) && touchHit.collider.tag != "interface"){
			// Only the first touch pans, and not while a ghost is being placed; the camera moves
			// against the finger's delta, scaled by deltaTime.
			if(i == 0 && Input.GetTouch(0).phase == TouchPhase.Moved && !towerPrebuild){
				moveCam = true;
				Vector2 touchDelta = Input.GetTouch(0).deltaPosition;
				cam.transform.Translate(-touchDelta.x * 1f * Time.deltaTime, -touchDelta.y * 1f * Time.deltaTime, 0);
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended && moveCam) moveCam = false;
		}
	}
	
	Vector3 camPos;
	// The half width kept inside the map is the aspect ratio times 4, about 7.1 units at
	// 1920x1080, so camera x stays between leftMapObst + 7.1 and rightMapObst - 7.1; z stays
	// between downMapObst and upMapObst - 10, and height is fixed at 10.
	if(cam.transform.position.x - xScreen / zScreen * 4f < leftMapObst.position.x){
		camPos = cam.transform.position;
		camPos.x = leftMapObst.position.x + xScreen / zScreen * 4f;
		cam.transform.position = camPos;
	}
	if(cam.transform.position.x + xScreen / zScreen * 4f > rightMapObst.position.x){
		camPos = cam.transform.position;
		camPos.x = rightMapObst.position.x - xScreen / zScreen * 4f;
		cam.transform.position = camPos;
	}
	if(cam.transform.position.z < downMapObst.position.z){
		camPos = cam.transform.position;
		camPos.z = downMapObst.position.z;
		cam.transform.position = camPos;
	}
	if(cam.transform.position.z + 10 > upMapObst.position.z){
		camPos = cam.transform.position;
		camPos.z = upMapObst.position.z - 10;
		cam.transform.position = camPos;
	}
	camPos = cam.transform.position;
	camPos.y = 10;
	cam.transform.position = camPos;
	#endregion
}
}
