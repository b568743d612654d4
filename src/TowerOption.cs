/*
 * One tower choice in the build list. Init fills in the cost, key and icon from a Tower, Update
 * dims the icon while the player cannot afford it, and a press reports the tower's key to
 * TowerPlacement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// User interface class to control how to show a selected tower option from the list of possible
/// scare towers when trying to click and drag the tower to the grid in the Bedroom.
/// </summary>
public class TowerOption : UIElement, IPointerDownHandler {
	public Image IconImage;
	public Text CostText;
	public BoxCollider Collider;
	public bool InUse=false;
	Tower tower;

	public string TowerName { get; set; }
	void Awake()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
        Color iconColor = Color.white;
        // Init must run before the first Update, because tower is read here; a tower the player
        // cannot afford shows at half alpha.
        if(CapManager.caps < tower.cost)
        {
            iconColor.a = 0.5f;
        }

        IconImage.color = iconColor;
	}

	public void Init(Tower t)
	{
		CostText.text = t.cost.ToString();
        TowerName = t.key;
        IconImage.sprite = t.sprite;
		tower = t;
	}

	public void OnPointerDown (PointerEventData eventData) {
		if(InUse)
			FindObjectOfType<TowerPlacement>().towerTypeUsed = TowerName;
	}
}
