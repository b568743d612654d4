/*
 * Sell button for a tower being edited. A click clears the tower's edit flag, sells it through
 * TowerPlacement and spawns a muted poof. It then destroys this button and the tower's upgrade
 * button. OnGUI draws the refund over a coin background.
 */
using UnityEngine;

public class TowerSell : TowerMenu {
	
	public float scaleFactor;
	
	TowerBase towerBase;


    public GameObject monsterPoof;

    


	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		if(towerBase == null)
		{
			// Fetched on the first Update rather than in Start, so OnGUI draws nothing until then.
			towerBase = tower.GetComponent<TowerBase>();
		}
		
		// Takes the larger ratio against 780x585; at 1560x900 that is max(2, 1.54) = 2.
		scaleFactor = Mathf.Max(Screen.width / 780f, Screen.height / 585f);
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
        tower.GetComponent<TowerBase>().isBeingEdited = false;
		towerPlacer.Sell(tower);
        towerPlacer.editingATower = false;
        GameObject dust;
        dust = Instantiate(monsterPoof,tower.transform.position,Quaternion.identity) as GameObject;
        dust.GetComponent<AudioSource>().enabled = false;
		Destroy(gameObject);
		Destroy(tower.GetComponent<TowerBase>().upgradeButton);
	}
	
	public override void OnClickAway(UIElement clickedElement = null)
	{
		
	}
	
	void OnGUI ()
	{
		if (towerBase != null)
        {
			if (towerBase.mainCam != null)
			{
				GUIStyle styleText = new GUIStyle();
				styleText.normal.textColor = Color.white;

				float scale = 0.001f * Screen.height;

				// Converts local position, in half-screen-height units, to GUI pixels. On
				// 1000x800, x 0.2 gives 500 + 80 = 580 and y 0.5 gives 400 - 200 = 200.
				float left = Screen.width/2 + transform.localPosition.x * Screen.height/2;
				float top = Screen.height/2 - transform.localPosition.y * Screen.height/2;

				styleText.fontSize = Mathf.RoundToInt(scale * 32);

                GUI.Label(new Rect(left - 40 * scale, top + 20 * scale, 100 * scale, 50 * scale), coinBackground); 
                // The refund is the cost times CapManager.percentageBack, floored: at 0.75 a cost
                // of 100 shows 75 and a cost of 99 shows 74.
                GUI.Label(new Rect(left + 4 * scale, top + 29 * scale, 100 * scale, 50 * scale), Mathf.FloorToInt(TowerManager.instance.GetCost(towerBase.towerName) * CapManager.percentageBack).ToString(), styleText);
			}
		}
	}
}
