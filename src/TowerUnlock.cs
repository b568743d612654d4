/*
 * Shows a full-screen "unlocked" popup for `tower`, and does nothing if `tower` is null. `Start`
 * hides the main canvas and moves the popup to the UI camera. It spawns a half-scale preview of
 * the tower on the UI layer without its Glow child and fills in the text. `Update` spins the
 * preview until the first press, which restores the canvas, destroys the popup's children and the
 * preview, and disables the script.
 */
using UnityEngine;

public class TowerUnlock:MonoBehaviour
{
	public TowerBase tower;

	public GameObject towerPreview;

	private Canvas levelCanvas;
	
	void Start()
	{
		if(tower == null) {
			return;
		}
		
		levelCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();
		if(levelCanvas != null) {
			levelCanvas.enabled = false;		
		}
		
		transform.position = GameObject.Find("UI Camera").transform.position;
		
		towerPreview = Instantiate(tower.prefab, transform.FindChild("Tower").position, transform.FindChild("Tower").rotation) as GameObject;
		foreach ( Renderer renderer in towerPreview.GetComponentsInChildren<Renderer>()) {
			// Layer 5 is Unity's built-in UI layer, so the UI camera renders the preview.
			renderer.gameObject.layer = 5;
		}
		
		towerPreview.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
		if(towerPreview.transform.FindChild("Glow")) {
			Destroy(towerPreview.transform.FindChild("Glow").gameObject);
		}
		
		// The font scales with screen width: 1920 × 0.03 = 57.6, rounded to 58.
		transform.FindChild("Text").GetComponent<GUIText>().fontSize = Mathf.RoundToInt(Screen.width * 0.03f);
		transform.FindChild("Text").GetComponent<GUIText>().text = "You've unlocked a new toy!\n\n"+tower.description;
	}

	void Update()
	{
		if(tower == null) {
			return;
		}
		
		levelCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();
		// Spins the preview at 50 degrees per second of scaled time.
		towerPreview.transform.Rotate(0, Time.deltaTime*50, 0);
		
		if (UniversalInput.press)
		{		
			if(levelCanvas != null) {
				levelCanvas.enabled = true;
			}
			
			// The preview was instantiated without a parent, so it is destroyed separately.
			for(int i=0;i<transform.childCount;++i) {
				Destroy(transform.GetChild(i).gameObject);
			}
			
			enabled = false;
			Destroy(towerPreview);
			
			if(GameObject.Find("PiggyBank(Clone)") != null) {
				// Puts the PiggyBank clone on the UI layer as well.
				GameObject.Find("PiggyBank(Clone)").layer = 5;
			}
		}
	}
}
