/*
 * Fills a panel of text meshes every frame from public stat fields that other code writes. The
 * sell, upgrade and repair buttons are shown only while build is true. It also scales a health bar
 * from hp and hpMAX, moving and tinting it so the bar shrinks toward a fixed bottom and turns from
 * green toward red as health drops.
 */
using UnityEngine;

[System.Serializable]
public class infoSC : MonoBehaviour
{
	public TextMesh nameT;
	public TextMesh dmgT;
	public TextMesh attSPT;
	public TextMesh attDT;
	public TextMesh cibleT;
	public TextMesh priceUPriceT;
	public TextMesh sellPriceT;
	public TextMesh repairPriceT;
	public string nameI;
	public int gunsI;
	public float dmgI;
	public float attSPI;
	public float attDI;
	public int priceUPriceI;
	public int sellPriceI;
	public float repairPrice;
	public bool build;
	public GameObject buttonUpgrade;
	public GameObject buttonSell;
	public GameObject buttonRepair;
	public float hp;
	public float hpMAX;
	public GameObject hpBAR;
	public string cibles = "ground";
	public Vector3 positionStart;
	public float xScreen;
	public float zScreen;
	public Texture imgBG;
	public Texture reparIMG;
	public Texture upIMG;
	public Texture sellIMG;
	public GUISkin guiSKIN;
	public bool battleTower = true;

	public virtual void Start ()
	{
		// The buttons start hidden; Update then shows or hides them each frame from build.
		buttonSell.active = false;
		buttonUpgrade.active = false;
		buttonRepair.active = false;
		positionStart = this.transform.localPosition;
	}

	public virtual void OnGUI ()
	{
	}

	public virtual void Update ()
	{
		xScreen = Screen.width;
		zScreen = Screen.height;
		nameT.text = nameI;
		if (battleTower) {
			dmgT.text = (("Dmg  " + dmgI) + "x") + gunsI;
		}
		else {
			dmgT.text = "Repair  " + dmgI;
		}
		attSPT.text = "Reload " + attSPI;
		attDT.text = "Distance  " + attDI;
		cibleT.text = cibles;
		if (hp < hpMAX) {
			// The repair price appears only while hp is below hpMAX; at full health the label is
			// blank.
			repairPriceT.text = string.Empty + Mathf.Round (repairPrice);
		}
		else {
			repairPriceT.text = string.Empty;
		}
		if (priceUPriceI > 0) {
			priceUPriceT.text = string.Empty + priceUPriceI;
		}
		else {
			// An upgrade price of zero or less means no further upgrade, which is shown as "max".
			priceUPriceT.text = "max";
		}
		sellPriceT.text = string.Empty + sellPriceI;
		if (build) {
			buttonSell.active = true;
			buttonUpgrade.active = true;
			buttonRepair.active = true;
		}
		else {
			buttonSell.active = false;
			buttonUpgrade.active = false;
			buttonRepair.active = false;
		}
		// When hp or hpMAX is zero or less, the bar keeps its last size and colour, and the
		// division is never reached.
		if (hp > 0 && hpMAX > 0) {
			Vector3 barScale = hpBAR.transform.localScale;
			// Full health gives a height of 2.7; for example, hp 50 of 100 gives 1.35.
			barScale.y = hp / hpMAX * 2.7f;
			hpBAR.transform.localScale = barScale;
			Vector3 barPosition = hpBAR.transform.localPosition;
			// This keeps the bar's bottom at -1.35. With height 1.35 the centre is 0.675 - 1.35 =
			// -0.675, so the bottom is -0.675 - 0.675 = -1.35.
			barPosition.y = hp / hpMAX * 2.7f / 2 - 1.35f;
			hpBAR.transform.localPosition = barPosition;
			((Renderer)hpBAR.GetComponent (typeof(Renderer))).material.mainTextureScale = new Vector2 (1.0f, hp / hpMAX);
			((Renderer)hpBAR.GetComponent (typeof(Renderer))).material.SetColor ("_TintColor", new Color (1 - hp / hpMAX, hp / hpMAX, 0.1f, 1.0f));
		}
	}

	public virtual void Main ()
	{
	}
}
