/*
 * Upgrade button for a tower being edited. Each frame it tints grey when no upgrades remain or the
 * next one costs more than CapManager.caps, and white otherwise. A click applies the next upgrade
 * when it is affordable and ApplyUpgrade returns true, then counts it and spawns the effect. OnGUI
 * draws the next cost, or "max", over a coin background.
 */
using UnityEngine;

public class TowerUp : TowerMenu {
	
	public int upgradeLimit;
	public float scaleFactor;
    public Color32 greyOutTint = Color.gray;
	TowerBase towerBase;

    public GameObject upgradeEffect;
	
	// Update is called once per frame
	protected override void Update()
	{
		if(towerBase == null)
		{
			towerBase = tower.GetComponent<TowerBase>();
		}
		
        // The length check short-circuits first, so with 3 upgrades and upgradeCount 3 the button
        // greys out without reading past the array.
        if (towerBase.upgrades.Length <= towerBase.upgradeCount || towerBase.upgrades[towerBase.upgradeCount].cost > CapManager.caps)
            GetComponent<Renderer>().material.color = greyOutTint;
        else
            GetComponent<Renderer>().material.color = Color.white;
        
		scaleFactor = Mathf.Max(Screen.width / 780f, Screen.height / 585f);
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
	    TowerBase tb = tower.GetComponent<TowerBase>();

	    // ApplyUpgrade runs last, only after the bounds and cost checks pass, and upgradeCount
	    // advances only when it returns true.
	    if (tb.upgradeCount < tb.upgrades.Length && tb.upgrades[tb.upgradeCount].cost <= CapManager.caps && tb.upgrades[tb.upgradeCount].ApplyUpgrade(tb))
	    {
	        tb.upgradeCount++;
	        SplytManager.OnTowerUpgrade();
            Instantiate(upgradeEffect, tb.transform.position, Quaternion.identity);
	    }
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

				float left = Screen.width/2 + transform.localPosition.x * Screen.height/2;
				float top = Screen.height/2 - transform.localPosition.y * Screen.height/2;

				styleText.fontSize = Mathf.RoundToInt(scale * 32);

                if (towerBase.upgradeCount >= towerBase.upgrades.Length)
                {
                    GUI.Label(new Rect(left - 40 * scale, top + 20 * scale, 100 * scale, 50 * scale), coinBackground);
                    GUI.Label(new Rect(left + 4 * scale, top + 29 * scale, 100 * scale, 50 * scale), "max", styleText);
                }
                else
                {
                    GUI.Label(new Rect(left - 40 * scale, top + 20 * scale, 100 * scale, 50 * scale), coinBackground); 
                    GUI.Label(new Rect(left + 4 * scale, top + 29 * scale, 100 * scale, 50 * scale), towerBase.upgrades[towerBase.upgradeCount].cost.ToString(), styleText);
				}
			}
		}
	}
}
