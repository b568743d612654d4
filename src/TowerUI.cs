/*
 * Tower buy button keyed by its GameObject name. Start takes the icon and cost from TowerManager
 * and places the button in front of the UI camera. A click makes that name the tower type
 * TowerPlacement uses. SetColor tints the button, and a change from black to white plays a hop.
 */
using UnityEngine;
using System.Collections;

public class TowerUI : UIElement
{
	TowerPlacement towerPlacer;

    public float topHeight = 0.1f;
    public float hopTime = 1.0f;

    bool isRunningHopCoroutine;

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		
		towerPlacer = GameObject.FindObjectOfType<TowerPlacement>();
		
		GetComponent<Renderer>().material.mainTexture = TowerManager.instance.GetIcon(name);
		transform.FindChild("CostText").GetComponent<TextMesh>().text = TowerManager.instance.GetCost(name).ToString();
		
		// position is normalised with y counted from the top, hence 1 - y; (0.1, 0.2) on 1000x800
		// gives screen (100, 640), one unit ahead of the camera.
		Vector3 screenPos = new Vector3(position.x * Screen.width, (1f-position.y) * Screen.height, 0f);
		transform.position = UICam.ScreenToWorldPoint(screenPos) + UICam.transform.forward;
		
		transform.localScale = new Vector3(maxSize.x * 2, maxSize.y * 2, 1f);
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
		towerPlacer.towerTypeUsed = name;
	}
	
	public override void OnClickAway(UIElement clickedElement = null)
	{
		
	}

    public void SetColor(Color col)
    {
        // The hop starts only on a black-to-white change, and isRunningHopCoroutine stops it from
        // overlapping itself.
        if (col == Color.white && GetComponent<Renderer>().material.color == Color.black && !isRunningHopCoroutine)
        {
            StartCoroutine(HopUpAndDown());
        }
    	GetComponent<Renderer>().material.color = col;
    }

    IEnumerator HopUpAndDown()
    {
        isRunningHopCoroutine = true;

        float originalY = transform.position.y;

        float time = 0;

        // Rises at 2 * topHeight / hopTime per unit of time; the snap after the loop fixes the peak exactly.
        while (time < hopTime / 2)
        {
            Vector3 newPosition = transform.position;
            newPosition.y = originalY + time * 2 * topHeight / hopTime;

            transform.position = newPosition;

            // Dividing by timeScale, floored at 0.6, counters slow-down; at timeScale 0 deltaTime
            // is 0, so the hop stalls.
            time += Time.deltaTime / Mathf.Max(Time.timeScale, 0.6f);

            yield return null;
        }

        Vector3 newPos = transform.position;
        newPos.y = originalY + topHeight;
        transform.position = newPos;

        while (time > 0)
        {
            Vector3 newPosition = transform.position;
            newPosition.y = originalY + time * 2 * topHeight / hopTime;

            transform.position = newPosition;

            time -= Time.deltaTime / Mathf.Max(Time.timeScale, 0.6f);

            yield return null;
        }

        newPos = transform.position;
        newPos.y = originalY;
        transform.position = newPos;

        isRunningHopCoroutine = false;
    }
}
