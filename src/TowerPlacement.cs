/*
 * Drives drag-and-drop tower placement each frame. A press spawns a hidden tower of the selected
 * type. A hold moves it over the grid, previews how enemy paths would change and grows the hovered
 * grid indicator. A release hands the cell to `PlaceTower` if the placement rule accepts it,
 * otherwise it discards the tower. Placing and selling charge or refund caps through `CapManager`
 * and flip the grid point's occupied flag, then `OnTowerChange` refreshes neighbours and paths.
 * `Update` also closes tower edit menus, shows placeable cells and colours the shop icons by
 * affordability.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerPlacement : MonoBehaviour
{
	/// <summary>
	/// Set only by the first `Awake`; a later instance leaves it pointing at the first.
	/// </summary>
	public static TowerPlacement Instance;
	private Tutorial tutorial;

	public string towerTypeUsed;

	public GameObject grabbedTower;
	public int towerSpawned;
	public bool editingATower;

	/// <summary>
	/// The placement rule is picked once in `Start` from `placeOnFloor` and `placeOnLaundry`.
	/// Changing those flags afterwards has no effect.
	/// </summary>
	private Grid.PointConditional towersCanBePlaced;

	public GameObject placementEffect;
	public GameObject towerHighlight;

	public LayerMask checkFloorHitMask = ~0;
	public bool placeOnLaundry; 
	public bool placeOnFloor = true;

	public bool towerAboveFingerMode;

	private GridManager gridManager;

	private bool isRunningCoroutine;

	public bool gearClicked;

	public bool canUpgrade;

	/// <summary>
	/// Refreshed only in `OnTowerChange`; `Update` scans it each frame to work out `editingATower`.
	/// </summary>
	private TowerBase[] placedTowers = new TowerBase[] {};

	/// <summary>
	/// Last cell previewed during a hold. Setting -1 forces the next hold to recompute paths even
	/// over the same cell.
	/// </summary>
	private int lastX = -1;
	private int lastZ = -1;
	
	void Awake()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	void Start()
	{
		tutorial = FindObjectOfType<Tutorial>();
		towerHighlight = GameObject.Find("Tower Highlight");
		gridManager = FindObjectOfType<GridManager>();

		if(towerHighlight == null) {
			Debug.LogError("No tower highlight object - try refreshing the UI Camera prefab.");
		}

		// There is one rule for each of the four flag combinations. For example, floor-only
		// accepts a point only if it is floor, unoccupied and not forbidden.
		if(placeOnFloor && placeOnLaundry) {
			towersCanBePlaced = point => !point.occupied;
		}

		if(placeOnFloor && !placeOnLaundry) {
			towersCanBePlaced = point => point.floor && !point.occupied && !point.forbidden;
		}

		if(!placeOnFloor && placeOnLaundry) {
			towersCanBePlaced = point => !point.floor && !point.occupied;
		}

		if(!placeOnFloor && !placeOnLaundry) {
			towersCanBePlaced = point => false;
		}
	}

	/// <summary>
	/// Does nothing if `CapManager.Buy` refuses the cost, so a held tower stays held. A non-empty
	/// `overrideType` replaces the selected type first. If nothing is held, a fresh prefab instance
	/// is used.
	/// </summary>
	public void PlaceTower(int gridX, int gridZ, string overrideType = "")
	{
		if(overrideType != string.Empty) {
			towerTypeUsed = overrideType;
		}
	
		if(CapManager.Buy(TowerManager.instance.GetCost(towerTypeUsed))) {
			if(!grabbedTower) {
				grabbedTower = Instantiate(TowerManager.instance.GetPrefab(towerTypeUsed)) as GameObject;
			}

			if(tutorial != null) {
				if(tutorial.index == 1 || tutorial.index == 3) {
					tutorial.NextMessage();

					// The checks run on the index after `NextMessage`. The stored step is advanced
					// only from its expected previous value, and each advance is sent to Mixpanel
					// and saved.
					if (tutorial.index == 2) {
						if(PlayerPrefs.GetString("TutorialLastStep") == "Began Tutorial") {
							PlayerPrefs.SetString("TutorialLastStep", "First Soldier Placed");
							
							string thisPlayerId = Mixpanel.DistinctID;
							Dictionary<string, object> peopleProperties = new Dictionary<string, object>();
							peopleProperties.Add("Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep"));
							Mixpanel.SendPeople(thisPlayerId, peopleProperties);
							
							PlayerPrefs.Save();
						}
					}
					else if (tutorial.index == 4) {
						if(PlayerPrefs.GetString("TutorialLastStep") == "First Soldier Placed") {
							PlayerPrefs.SetString("TutorialLastStep", "Second Soldier Placed");
							
							string thisPlayerId = Mixpanel.DistinctID;
							Dictionary<string, object> peopleProperties = new Dictionary<string, object>();
							peopleProperties.Add("Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep"));
							Mixpanel.SendPeople(thisPlayerId, peopleProperties);
							
							PlayerPrefs.Save();
						}
					}
				}
			}

			// Snaps the tower to the grid point's position rather than the finger position.
			grabbedTower.transform.position = Grid.points[gridX, gridZ].position;
			TowerBase tower = grabbedTower.GetComponent<TowerBase>();
			tower.OnTowerPlace();
			// Cleared so the release code in `Update` doesn't destroy the tower just placed.
			grabbedTower = null;
			towerTypeUsed = string.Empty;
			Grid.points[gridX, gridZ].occupied = true;
			
			// Runs after the point is marked occupied, so the path recalculation treats the cell
			// as blocked.
			OnTowerChange(tower);
			
			Instantiate(placementEffect, Grid.points[gridX, gridZ].position, Quaternion.identity);
		}
	}

	public void Sell(GameObject tower)
	{
		SplytManager.OnTowerSold();
		// Grid indices come from rounding the world position, so world units map one to one onto
		// grid cells. Example: (3.2, 0, 4.7) gives point [3, 5].
		int gridX = Mathf.RoundToInt(tower.transform.position.x);
		int gridZ = Mathf.RoundToInt(tower.transform.position.z);
		Grid.points[gridX, gridZ].occupied = false;
		 // The refund is the tower's cost times `percentageBack`, truncated. `cost` includes
		 // upgrades bought through `TowerUpgrade`. Example: cost 100 at 0.5 refunds 50.
		 float actualSellingPrice = tower.GetComponent<TowerBase>().cost * CapManager.percentageBack;
		 
		CapManager.Sell((int)actualSellingPrice);
		// Called before `Destroy` while the tower's transform is still readable.
		OnTowerChange(tower.GetComponent<TowerBase>());
		Destroy(tower);
	}
	
	public void Sell(int gridX, int gridZ)
	{
		// Finds the tower by looking for colliders within 0.3 units of the point, and sells only
		// the first one tagged "Tower".
		Collider[] towers = Physics.OverlapSphere(Grid.points[gridX, gridZ].position, 0.3f);
		for(int i=0;i<towers.Length;i++) {
			if(towers[i].tag == "Tower") {
				Sell(towers[i].gameObject);
				break;
			}
		}
	}
	
	public void Upgrade(GameObject tower)
	{
		// Blocked while the tutorial is speaking.
		if(tutorial != null && tutorial.speaking) {
			return;
		}

		TowerBase towerScript = tower.GetComponent<TowerBase>();
		// Charges for the next upgrade, indexed by `upgradeCount`, so `upgradeCount` must be below
		// the upgrades array length.
		CapManager.Upgrade(towerScript.upgrades[towerScript.upgradeCount].cost);
	}

	/// <summary>
	/// Like `Sell`, but with no refund and no sale event.
	/// </summary>
	public void ForceDestory(TowerBase tower) {
		int gridX = Mathf.RoundToInt(tower.transform.position.x);
		int gridZ = Mathf.RoundToInt(tower.transform.position.z);
		Grid.points[gridX, gridZ].occupied = false;
		OnTowerChange(tower);
		Destroy(tower.gameObject);
	}

	void Update()
	{
		// While options or the room UI pause are up, no drag, release or shop colouring happens at
		// all.
		if(OptionsManager.instance.displayOptions) {
			return;
		}

		if(RoomUIViewController.Paused) {
			return;
		}

		//RESET
		if(Time.timeScale != 0) {
			// Path lines are cleared every unpaused frame; the hold branch re-enables them, so
			// they show only while dragging.
			gridManager.DisableAllLines();
		}

		if(!GameObject.Find("AnxietyCounter").GetComponent<AnxietyCounter>().gameOver) {
			//PRESS
			if (UniversalInput.press)
			{
				GameObject uiHit = UIManager.CheckUIClick(new Vector3(UniversalInput.x, UniversalInput.y, 0), true);				
				// While a tower's menu is open, a press outside any `TowerMenu` closes the sell
				// and upgrade menus and hides the range indicator. Either way the press ends here
				// and no tower is picked up.
				if(editingATower) {
					if(uiHit == null || uiHit.GetComponent<TowerMenu>() == null) {
						TowerSell towerSell = FindObjectOfType<TowerSell>();
						TowerUp towerUp = FindObjectOfType<TowerUp>();
						if(towerSell != null) {
							// Returning keeps the menu open while the tutorial speaks.
							if(tutorial != null && tutorial.speaking) {
								return;
							}
							
							TowerBase towerBase = towerSell.tower.GetComponent<TowerBase>();
							if(towerBase.rangeIndicator != null) {
									towerBase.rangeIndicator.SetActive(false); 
							}
							
							towerBase.isBeingEdited = false;
							Destroy(towerSell.gameObject);
						}
						
						if(towerUp != null) {
							if(tutorial != null && tutorial.speaking) {
								return;
							}

							Destroy(towerUp.gameObject);
						}
						
						editingATower = false;
					}
					
					return;
				}
				
				int gridX = Mathf.RoundToInt(UniversalInput.worldLocation.x);
				int gridZ = Mathf.RoundToInt(UniversalInput.worldLocation.z);

				// Picking up spawns a new instance, replacing any held one. It is placed at y =
				// -1000, out of view until the hold moves it, and given a random yaw.
				if(!string.IsNullOrEmpty(towerTypeUsed)) {
					if(grabbedTower) {
						Destroy(grabbedTower);
						grabbedTower = null;
					}

					grabbedTower = Instantiate(TowerManager.instance.GetPrefab(towerTypeUsed), new Vector3(0, -1000, 0), Quaternion.identity) as GameObject;
					grabbedTower.transform.Rotate(0, Random.value*360, 0);
					
					if(tutorial != null) {
						// Tutorial steps 0 and 2 advance on pick-up; steps 1 and 3 advance on
						// placement in `PlaceTower`.
						if(tutorial.index == 0 || tutorial.index == 2) {
							tutorial.NextMessage();
						}
					}
				}
			}
			
			//HOLD
			if (UniversalInput.down)
			{
				// Clamped to the array's bounds so the indexing below stays in range. Example: a
				// finger at x = -0.7 rounds to -1, which becomes 0.
				int gridX = Mathf.Clamp(Mathf.RoundToInt(UniversalInput.worldLocation.x), 0, Grid.points.GetUpperBound(0));	
				int gridZ = Mathf.Clamp(Mathf.RoundToInt(UniversalInput.worldLocation.z), 0, Grid.points.GetUpperBound(1));

				if(towerAboveFingerMode) {
					// In this mode the tower sits one row above the finger so the finger doesn't
					// hide it.
					gridZ = Mathf.Clamp(Mathf.RoundToInt(UniversalInput.worldLocation.z + 1f), 0, Grid.points.GetUpperBound(1));
				}				
				
				// The drag preview runs only while the held tower is affordable.
				if(grabbedTower && CapManager.caps >= TowerManager.instance.GetCost(grabbedTower.GetComponent<TowerBase>().towerName)) {
					if(NightManager.instance.night.waves[NightManager.instance.night.currentWaveIndex].onlyFirstSpawnBound) {
						gridManager.DisableLaterLines();
					} else {
						gridManager.EnableAllLines();
					}
				
					// Paths are recomputed only when the hovered cell changes, not every frame.
					if(lastX != gridX || lastZ != gridZ) {
						lastX = gridX;
						lastZ = gridZ;
						
						// The cell is marked occupied just long enough to preview the paths with
						// the tower there, then restored. Cells that can't take a tower are
						// previewed without blocking.
						if (Grid.points[gridX, gridZ].floor && !Grid.points[gridX, gridZ].occupied && !Grid.points[gridX, gridZ].forbidden) {
							Grid.points[gridX, gridZ].SetOccupied(true);
							gridManager.RecalculateSeenPaths(Grid.points[gridX, gridZ], false);
							Grid.points[gridX, gridZ].SetOccupied(false);							
						}
						else {
							gridManager.RecalculateSeenPaths(Grid.points[gridX, gridZ], false);
						}
					}

					if(gridX < 0 || gridZ > Grid.sizeZ - 1) {
					}
					else if(gridX > Grid.sizeX - 1 && gridX < Grid.sizeX - 1 + 10 && gridZ < 0 && gridZ > -10) {
						grabbedTower.transform.position = UniversalInput.worldLocation;
						grabbedTower.GetComponent<TowerBase>().rangeIndicator.SetActive(true); 
					}
					else if(gridX >= 0 && gridX <= Grid.sizeX-1 && gridZ >= 0 && gridZ <= Grid.sizeZ-1) {	
						if(towerAboveFingerMode) {
							grabbedTower.transform.position = UniversalInput.worldLocation + new Vector3(0, 0, 1);
						}
						else {
							grabbedTower.transform.position = UniversalInput.worldLocation;
						}
						
						//Check if tower prefab is the "block" prefab named "Blocks"
						//If so, don't visulaize it's attack range indicator
						if(grabbedTower.GetComponent<TowerBase>().towerName != "Blocks") {
							grabbedTower.GetComponent<TowerBase>().rangeIndicator.SetActive(true);
						}
					}	
		
					// The hovered cell's indicator eases toward scale 1 and the others toward 0.2,
					// moving 20% of the gap each frame. Example: from 0.2 the first frame gives
					// 0.36.
					foreach(GridPt pt in Grid.points) {
						if(pt.x == gridX && pt.z == gridZ) {
							pt.indicator.transform.localScale = Vector3.Lerp(pt.indicator.transform.localScale, Vector3.one*1.0f, 0.2f);
						}
						else {
							pt.indicator.transform.localScale = Vector3.Lerp(pt.indicator.transform.localScale, Vector3.one*0.2f, 0.2f);
						}
					}
				}
			}

			//End Hold
			
			//RELEASE
			if (UniversalInput.release && grabbedTower) {		
				// Releasing snaps every indicator back to 0.2.
				foreach(GridPt pt in Grid.points) {
					pt.indicator.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				}

				int gridX = 0;
				int gridZ = 0;
				if(towerAboveFingerMode) {
					gridX = Mathf.RoundToInt(UniversalInput.worldLocation.x);
					gridZ = Mathf.RoundToInt(UniversalInput.worldLocation.z + 1);
				}
				else {
					gridX = Mathf.RoundToInt(UniversalInput.worldLocation.x);
					gridZ = Mathf.RoundToInt(UniversalInput.worldLocation.z);
				}
				
				// Dropped outside the grid, the tower is discarded.
				if(gridX < 0 || gridX > Grid.sizeX - 1 || gridZ < 0 || gridZ > Grid.sizeZ - 1) {
					Destroy(grabbedTower);
					grabbedTower = null;
				}
				
				else if(towersCanBePlaced(Grid.points[gridX, gridZ])) { 
					// `PlaceTower` clears `grabbedTower` on success.
					if(!string.IsNullOrEmpty(towerTypeUsed)) {
						PlaceTower(gridX, gridZ);
					}
					// A held tower is still here only if there was no type or the purchase failed,
					// and it is discarded then.
					if(grabbedTower) {
						Destroy(grabbedTower);
						grabbedTower = null;
					}
				}
				else {
					Destroy(grabbedTower);
					grabbedTower = null;
				}

				// Every release clears the selection, so the next drag needs a new shop pick.
				towerTypeUsed = string.Empty;
			}
			
			if(!isRunningCoroutine || OptionsCanvasManager.instance.gridAlways == 1) {
				foreach(GridPt pt in Grid.points) {
					pt.indicator.SetActive(false);
				}

				// All indicators are hidden, then the placeable cells are shown if the grid-always
				// option is on or an affordable type is selected.
				if(OptionsCanvasManager.instance.gridAlways == 1 || (!string.IsNullOrEmpty(towerTypeUsed) && CapManager.caps >= TowerManager.instance.GetCost(towerTypeUsed))) {
					foreach(GridPt point in Grid.GetPointsWithCondition(towersCanBePlaced)) {
						point.indicator.SetActive(true);
					}
				}
			}

			// Recomputed every frame from the cached tower list.
			editingATower = false;
			for(int i=0;i<placedTowers.Length;++i) {
				TowerBase tower = placedTowers[i];
				if(tower.isBeingEdited) {
					editingATower = true;
					break;
				}
			}
			
			// The highlight is parked at y = 100, out of view, unless an affordable icon matches
			// the selected type. Icons are matched to types by GameObject name, and unaffordable
			// ones turn black.
			towerHighlight.transform.position = new Vector3(0, 100f, 0);
			foreach(TowerUI tower in FindObjectsOfType<TowerUI>()) {
				if(CapManager.caps < TowerManager.instance.GetCost(tower.name)) {
					tower.SetColor(Color.black);
				}
				else if(tower.name == towerTypeUsed) {
					tower.SetColor(Color.white);
					towerHighlight.transform.position = tower.transform.position + new Vector3(0, 0, 1);
				}
				else {
					tower.SetColor(Color.white);
				}
			}
		}
	}
	
	private void OnTowerChange(TowerBase changedTower)
	{
		// Reset so the next hold recomputes its path preview.
		lastX = -1;
		lastZ = -1;
		GridPt changedPoint = null;
		placedTowers = FindObjectsOfType<TowerBase>();
		int x = Mathf.Clamp(Mathf.RoundToInt(changedTower.transform.position.x), 0, Grid.points.GetUpperBound(0));	
		int z = Mathf.Clamp(Mathf.RoundToInt(changedTower.transform.position.z), 0, Grid.points.GetUpperBound(1));
		changedPoint = Grid.points[x,z];

		// Refreshes the neighbour links of the points around the changed cell, so pathfinding sees
		// the added or removed block.
		foreach(GridPt point in changedPoint.GetNeighbors(true)) {
			point.UpdateNeighbors();
		}
		
		gridManager.RecalculateSeenPaths(changedPoint, true);
		
		// Uses the first end point as the pathfinding target, so `endPoints` must not be empty.
		Vector3 target = gridManager.endPoints[0];
		int endX = Mathf.Clamp(Mathf.RoundToInt(target.x), 0, Grid.points.GetUpperBound(0));
		int endZ = Mathf.Clamp(Mathf.RoundToInt(target.z), 0, Grid.points.GetUpperBound(1));
		GridPt endGridPt = Grid.points[endX, endZ];
		
		Pathfinding.RecalculatePrevDict(endGridPt, false);
	}
}
