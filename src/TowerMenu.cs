/*
 * Base for tower edit buttons: it holds the edited tower and a coin background texture and finds
 * TowerPlacement on Start. Its click handlers do nothing.
 */
using UnityEngine;

public class TowerMenu : UIElement
{
    public Texture coinBackground;
	public GameObject tower;
	protected TowerPlacement towerPlacer;
	protected override void Start()
	{
		towerPlacer = GameObject.FindObjectOfType<TowerPlacement>();
	}
	
	protected virtual void Update()
	{
		
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
		
	}
	
	public override void OnClickAway(UIElement clickedElement = null)
	{
		
	}
}
