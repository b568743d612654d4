/*
 * Shared behaviour for every tower. FixedUpdate runs a fire cooldown that buffs shorten,
 * DetectTargetMonster picks a tagged monster inside an overlap sphere, and the virtual
 * AttackMonster forwards damage to the monster's MonsterBase; subclasses override it to add
 * effects or delay. OnTowerPlace arms the tower and sets its buff from a nearby NightLight,
 * OnUniversalUp toggles the sell and upgrade buttons and range indicator, and OnGUI draws a rank
 * icon. The click and GUI handlers need mainCam, which is set in Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class TowerBase : MonoBehaviour {
    public float range = 3f;
    public float buffScale = 2f;
    public float buffEffect = 1.5f;

    public float fireDelay = 1f;

    public string monsterTag = "Monster";

    public string towerName;
    public GameObject prefab;
    public int cost;

    [HideInInspector]
    public GameObject targetMonster;
    [HideInInspector]
    public bool isBuffed;
    [HideInInspector]
    public bool isPlaced;
    [HideInInspector]
    public bool isBeingEdited;

    public GameObject rangeIndicator;

    public TowerUpgrade[] upgrades;
    [HideInInspector]
    public int upgradeCount;
    private float timeSinceLastFire;

    public string description;


    public bool canUpgrade = true;
    public GameObject sellButton;
    public UIElement towerSelectUI;

    public Texture rank1Icon;
    public Texture rank2Icon;
    public Texture rank3Icon;

    public UIElement towerUpgradeUI;
    public GameObject upgradeButton;
    public Material towerUpgradeMaterial;


    private Collider[] lastColliders;

    [HideInInspector]

    public Camera mainCam;


    public Rect sellButtonBox;
    public Rect upgradeButtonBox;

    public ParticleSystem glow;

    // Use this for initialization
    protected virtual void Start() {
        UpdateIndicator();

        mainCam = Camera.main;



    }
	public virtual void UpdateRenderOrder()
	{

	}
    public virtual void UpdateIndicator() {
        if (towerName == "Blocks") {
            Debug.Log("Blocks have no range indicators");
        } else {
            // Scale is the range's diameter divided by the tower's x scale, so range 3 and x scale
            // 0.5 give 12.
            rangeIndicator.transform.localScale = new Vector3(1, 1, 1) * 2 * range / transform.localScale.x;
        }
    }

    protected virtual void FixedUpdate() {
        timeSinceLastFire += Time.fixedDeltaTime;

        // A buff divides the cooldown, so fireDelay 1 and buffEffect 1.5 give about 0.67 seconds
        // between attacks.
        float fireDelay_ = isBuffed ? fireDelay / buffEffect : fireDelay;
        // Fire only if placed and cooldown expired
        if (timeSinceLastFire > fireDelay_) {
            GameObject target = DetectTargetMonster();
            if (isPlaced) {

                if (target) {
                    AttackMonster(target);
                    // The timer resets only after an attack, so a tower that waited without a
                    // target fires on the first step one appears.
                    timeSinceLastFire = 0;
                }
            }
        }
    }

    public virtual GameObject DetectTargetMonster() {
        Collider[] colliders = Physics.OverlapSphere(transform.position, range);


        List<GameObject> monstersInRange = new List<GameObject>();

        foreach (Collider c in colliders) {
            if (c.CompareTag(monsterTag))
            {
                monstersInRange.Add(c.gameObject);
            }
        }

        GameObject closestMonster = null;
        // Chooses by greatest world x rather than by distance. On a tie the first collider found
        // is kept, and no tagged collider returns null.
        float distanceToBeat = float.NegativeInfinity;

        foreach (GameObject m in monstersInRange) {
            if (m.transform.position.x > distanceToBeat) {
                closestMonster = m;
                distanceToBeat = m.transform.position.x;
            }
        }

        return closestMonster;
    }

    public virtual void AttackMonster(GameObject monster) {
        if (monster != null) {
            monster.GetComponent<MonsterBase>().TowerAttack(this);
        }
    }

    protected void OnUniversalUp() {
        if (mainCam.GetComponent<TowerPlacement>().editingATower || mainCam.GetComponent<TowerPlacement>().gearClicked) {
            return;
        }
        
        // When canUpgrade is false the flag is left as it was, and the matching branch below runs
        // again for the current state.
        if(TowerPlacement.Instance.canUpgrade)
        {
            isBeingEdited = !isBeingEdited;
        }
            if (isBeingEdited) {
                NightManager.instance.hasClickedTower = true;


                if (rangeIndicator) {
                    rangeIndicator.SetActive(true);
                }
                Vector3 screenPoint = mainCam.WorldToScreenPoint(transform.position);

                Vector2 normalizedPoint = new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height);


                float distance = 0.1f;


                // If the button is close to the left..
                Vector2 buttonPos = normalizedPoint + new Vector2(-distance, 0);
                // The sell button sits 0.1 left in normalized screen space and is pushed to 0.05
                // near the edge: a tower at x 0.12 gives 0.02, which becomes 0.05.
                if (buttonPos.x <= 0.1) {
                    buttonPos.x = 0.05f;
                }

                sellButton = UIManager.AddUIElement(towerSelectUI, buttonPos, gameObject);


                if (towerName != "Blocks") {
                    upgradeButton = UIManager.AddUIElement(towerUpgradeUI, normalizedPoint + new Vector2(distance, 0), gameObject);
                    // The upgrade button is greyed when the next upgrade costs more caps than are
                    // held or when every upgrade is bought. Testing upgradeCount against the
                    // length first keeps the index in bounds.
                    if ((upgradeCount < upgrades.Length && upgrades[upgradeCount].cost > CapManager.caps) || upgradeCount >= upgrades.Length) {
                        Color32 grey = Color.gray;
                        upgradeButton.GetComponent<Renderer>().material.color = grey;
                    } else
                        upgradeButton.GetComponent<Renderer>().material.color = Color.white;
                }


                towerUpgradeUI.GetComponent<Renderer>().material = towerUpgradeMaterial;
            }
            


        else {
            if (sellButton) {
                Destroy(sellButton);
            }
            if (upgradeButton) {
                Destroy(upgradeButton);
            }
            if (rangeIndicator) {
                rangeIndicator.SetActive(false);
            }
        }
    }

    public virtual void OnTowerPlace() {
        isPlaced = true;

        if (LevelAchievementTracker.Instance != null) {
            LevelAchievementTracker.Instance.TowerOfTypeBuilt(this);
        }

        if (SplytManager.instance!=null)
        {
            SplytManager.OnTowerPlace(this);
        }

        if (towerName != "Blocks") {
            rangeIndicator.SetActive(false);
        }


        UpdateRenderOrder();
        GetComponent<Collider>().enabled = true;

        // Check if a nightlight is nearby, get its buff
        Collider[] colliders = Physics.OverlapSphere(transform.position, 1);
        
        isBuffed = false;
        // Stops at the first Tower-tagged collider within 1 unit whose TowerBase is a NightLight;
        // if there is none, isBuffed ends false.
        foreach (Collider c in colliders) {
            if (c.tag == "Tower") {
                if (c.GetComponent<TowerBase>()is NightLight) {
                    isBuffed = true;
                    return;
                }
            }

            isBuffed = false;
        }
    }

    void OnGUI() {
        int buttonSize = Screen.height / 25;

        if (ControlPanelViewController.getPaused()) {
            return;
        }

        if (upgradeCount == 1) {
            // GUI y grows downward while WorldToScreenPoint counts from the bottom, hence
            // Screen.height minus y. buttonSize uses integer division, so 1080 / 25 gives 43
            // pixels.
            GUI.Label(new Rect(mainCam.WorldToScreenPoint(transform.position).x + 5, Screen.height - mainCam.WorldToScreenPoint(transform.position).y, buttonSize, buttonSize), rank1Icon);
        } else if (upgradeCount == 2) {
            GUI.Label(new Rect(mainCam.WorldToScreenPoint(transform.position).x + 5, Screen.height - mainCam.WorldToScreenPoint(transform.position).y, buttonSize, buttonSize), rank2Icon);
        } else if (upgradeCount > 2) {
            GUI.Label(new Rect(mainCam.WorldToScreenPoint(transform.position).x + 5, Screen.height - mainCam.WorldToScreenPoint(transform.position).y, buttonSize, buttonSize), rank3Icon);
        }
    }
}
