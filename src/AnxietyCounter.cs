/*
 * Tracks the player's anxiety from 0 to maxAnxiety and shows it as a bar under the UI camera that
 * widens and shifts from blue to red. The same value drives the character's sprite, its
 * animations, its sounds and an FMOD "Anxiety" parameter. Each Increment raises the value by one
 * and notifies AnxietyChanged listeners. Reaching maxAnxiety runs KevinDies, which stops the
 * towers, saves and reports the loss to Mixpanel and SplytManager, and sets gameOver. While
 * gameOver is set, OnGUI holds Time.timeScale at 0 and draws a sliding Game Over panel whose
 * buttons restore time and load a level. Start must run before any Increment, since it caches the
 * bar and the FMOD emitter.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnxietyCounter : MonoBehaviour
{

    private const float speed = 2f;

    /// <summary>
    /// Raised with the new value after each change made by Increment or ForceUpdateGraphic; a null
    /// delegate is skipped.
    /// </summary>
    public System.Action<int> AnxietyChanged;

    /// <summary>
    /// Static, so every instance shares it; the bar width is anxiety / maxAnxiety, so anxiety 5 of
    /// 10 gives half width.
    /// </summary>
    public static int maxAnxiety = 10;

    private FMOD_StudioEventEmitter fmodController;

    /// <summary>
    /// Both arrays are read with the same index computed in Increment, so anxietyAnimations must be
    /// at least as long as anxietySprites.
    /// </summary>
    public Sprite[] anxietySprites;
    public RuntimeAnimatorController[] anxietyAnimations;

    public int anxiety;

    /// <summary>
    /// Singleton set in Awake.
    /// </summary>
    public static AnxietyCounter instance;

    private Transform anxietybar;

    /// <summary>
    /// Time.time at Awake, reported as playtime when the night is lost.
    /// </summary>
    private float StartTime;

    /// <summary>
    /// Set by KevinDies; while true, OnGUI stops time and draws the game-over panel.
    /// </summary>
    public bool gameOver;

    /// <summary>
    /// Last sprite index chosen in Increment.
    /// </summary>
    public int animationIndex;

    bool debug;
    private GUISkin skin;
    RoomUIViewController roomUI;
    /// <summary>
    /// Real time at the moment of the loss; OnGUI measures the panel slide-in from it because
    /// scaled time is stopped.
    /// </summary>
    private float timeOffset;

    /// <summary>
    /// Restored when leaving the game-over panel; originalFixedDeltaTime is captured in KevinDies,
    /// while originalTimeScale keeps its initial 1.
    /// </summary>
    private float originalTimeScale = 1f;
    private float originalFixedDeltaTime = 0.02f;

    void Awake()
    {

        // The first instance becomes the singleton; any later one destroys its GameObject.
        if (instance == null)
            instance = this;

        else if (instance != this)
            Destroy(gameObject);
        gameOver = false;
        StartTime = Time.time;
    }

    // Use this for initialization
    public void Start()
    {

        // The bar is the first child of the first child; its own first child carries the Renderer
        // that gets tinted.
        anxietybar = transform.GetChild(0).GetChild(0);
        // Holds the hit animation still until Increment sets a speed and replays it.
        GetComponent<Animator>().speed = 0f;
        fmodController = GameObject.Find("Main Camera").GetComponent<FMOD_StudioEventEmitter>();
        // Reparents this counter under the UI camera so it renders with the interface.
        transform.parent = GameObject.Find("UI Camera").transform;
        skin = FindObjectOfType<FontManager>().mainSkin;
        roomUI = GameObject.Find("MainCanvas").GetComponent<RoomUIViewController>();

    }

    /// <summary>
    /// Reapplies the current anxiety to FMOD, bar width and colour and raises AnxietyChanged,
    /// without the sprite, sound or loss logic of Increment. Color.Lerp clamps its factor, so
    /// anxiety 0 (factor -1/9 with maxAnxiety 10) shows plain blue and anxiety 10 plain red.
    /// </summary>
    public void ForceUpdateGraphic()
    {
        //Update the FMOD Studio with the new anxiety value
        if (fmodController != null)
            fmodController.getParameter("Anxiety").setValue(anxiety);

        //Set the size of the anxiety image
        anxietybar.localScale = new Vector3((float)anxiety / maxAnxiety, 1, 1);

        //Update the color of the anxiety bar
        anxietybar.GetChild(0).GetComponent<Renderer>().material.color = Color.Lerp(Color.blue, Color.red, (float)(anxiety - 1) / (maxAnxiety - 1));

        if (AnxietyChanged != null)
            AnxietyChanged(anxiety);
    }

    /// <summary>
    /// The animator speed is 1 / timeScale so the hit animation plays at real-time speed under
    /// scaled time. It replays even when anxiety is already at the maximum, in which case nothing
    /// else changes.
    /// </summary>
    public void Increment()
    {
        GetComponent<Animator>().speed = 1f / Time.timeScale;
        GetComponent<Animator>().Play(0);
        if (anxiety >= maxAnxiety)
            return;
        anxiety++;

        if (AnxietyChanged != null)
            AnxietyChanged(anxiety);

        //Update the FMOD Studio with the new anxiety value
        if (fmodController != null)
            fmodController.getParameter("Anxiety").setValue(anxiety);

        //Set the size of the anxiety image
        anxietybar.localScale = new Vector3((float)anxiety / maxAnxiety, 1, 1);

        //Update the color of the anxiety bar
        anxietybar.GetChild(0).GetComponent<Renderer>().material.color = Color.Lerp(Color.blue, Color.red, (float)(anxiety - 1) / (maxAnxiety - 1));

        // Reaching the maximum runs the loss sequence instead of swapping the character art.
        if (anxiety >= maxAnxiety)
        {
            KevinDies();
        }
        else
        {
            // Maps anxiety onto the sprite array, rounding up. With four sprites and maxAnxiety
            // 10, anxiety 3 gives ceil(3*3/9) = 1 and anxiety 4 gives ceil(1.33) = 2, so 1–3 use
            // index 1, 4–6 index 2 and 7–9 index 3.
            int index = Mathf.CeilToInt((float)(anxietySprites.Length - 1) * anxiety / (maxAnxiety - 1));
            GameObject.Find("Casey").GetComponent<SpriteRenderer>().sprite = anxietySprites[index];
            GameObject.Find("Casey").GetComponent<Animator>().runtimeAnimatorController = anxietyAnimations[index];

            // Hit stays true until NotHit clears it.
            GameObject.Find("Casey").GetComponent<Animator>().SetBool("Hit", true);

            // Cancelling first means a burst of hits keeps Hit on until 0.1 s after the last one,
            // measured in scaled time.
            CancelInvoke("NotHit");
            Invoke("NotHit", 0.1f);

            // The shadow is optional, but Casey is looked up without a check and must exist.
            if (GameObject.Find("CaseyShadow") != null)
            {
                GameObject.Find("CaseyShadow").GetComponent<Animator>().runtimeAnimatorController = anxietyAnimations[index];

                GameObject.Find("CaseyShadow").GetComponent<Animator>().SetBool("Hit", true);
            }

            animationIndex = index;
            // Sounds play on every hit that lands in these indices, at master times effects
            // volume. With four sprites, each hit from 1 to 3 whimpers, and each hit from 7 to 9
            // both whimpers and screams.
            if (index == 1)
            {
                AudioSource nervous = GameObject.Find("CaseyWhimper").GetComponent<AudioSource>();
                nervous.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
                nervous.GetComponent<AudioSource>().Play();
            }
            if (index == 3)
            {
                AudioSource nervous = GameObject.Find("CaseyWhimper").GetComponent<AudioSource>();
                nervous.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
                nervous.GetComponent<AudioSource>().Play();
                AudioSource scream = GameObject.Find("CaseyScream").GetComponent<AudioSource>();
                scream.volume = OptionsManager.instance.masterVolume * OptionsManager.instance.effectsVolume;
                scream.GetComponent<AudioSource>().Play();
            }
        }
    }

    void NotHit()
    {
        GameObject.Find("Casey").GetComponent<Animator>().SetBool("Hit", false);

        if (GameObject.Find("CaseyShadow") != null)
        {
            GameObject.Find("CaseyShadow").GetComponent<Animator>().SetBool("Hit", false);
        }
    }

    /// <summary>
    /// Sets anxiety one below the maximum so the following Increment reaches it and runs KevinDies
    /// in a single hit.
    /// </summary>
    public void BossHit()
    {
        anxiety = maxAnxiety - 1;
        Increment();
    }

    /// <summary>
    /// Ends the night as a loss. timeOffset is taken here so the panel slide starts from this
    /// moment. originalFixedDeltaTime is saved before OnGUI sets timeScale to 0.
    /// </summary>
    void KevinDies()
    {
        if (roomUI != null)
        {
            roomUI.gameObject.SetActive(false);
        }

        timeOffset = Time.realtimeSinceStartup;
        MonsterCounter.instance.Reset();

        // An infinite fire delay stops every tower in the scene from firing again.
        foreach (TowerBase tower in FindObjectsOfType<TowerBase>())
        {
            tower.fireDelay = float.PositiveInfinity;
        }

        if (fmodController != null)
        {
            // Pins the FMOD anxiety parameter to 10 regardless of maxAnxiety, and zeroes the enemy
            // and boss parameters.
            fmodController.getParameter("Anxiety").setValue(10);
            fmodController.getParameter("enemyPrescence").setValue(0f);
            fmodController.getParameter("Boss").setValue(0);
        }
        NightManager.SeeyaNerds();

        gameOver = true;
        originalFixedDeltaTime = Time.fixedDeltaTime;

        // Counts losses in PlayerPrefs: the first loss stores 1 and each later one adds one.
        if (!PlayerPrefs.HasKey("Nights Failed"))
            PlayerPrefs.SetInt("Nights Failed", 1);
        else
            PlayerPrefs.SetInt("Nights Failed", PlayerPrefs.GetInt("Nights Failed") + 1);

        PlayerPrefs.Save();//Save Immediately

        var DistinctID = Mixpanel.DistinctID;
        var properties = new Dictionary<string, System.Object>{
            { "Total Nights Failed", PlayerPrefs.GetInt("Nights Failed") }
        };
        Mixpanel.SendPeople(DistinctID, properties);

        // Percent Completed counts the current wave as done: at wave index 2 of 5 waves it reports
        // (2+1)/5*100 = 60.
        properties = new Dictionary<string, System.Object>(){
            {"Level Played", Application.loadedLevelName},
            {"First Try", NightManager.instance.firstTry},
            {"playtime", Time.time - StartTime},
            {"Result", "Loss"},
            {"Number of Stars: ", 0},
            {"caps Earned", 0},
            {"Total Caps Received", SplytManager.totalCapsUsed + CapManager.caps},
            {"Caps Leftover", CapManager.caps},
            {"Percent Completed", ((float)(NightManager.instance.night.currentWaveIndex + 1) / NightManager.instance.night.waves.Length) * 100},
            {"Waves Completed", (NightManager.instance.night.currentWaveIndex + 1)},
            {"Total Towers Sold", SplytManager.totalTowersSold},
            {"Total Towers Upgraded", SplytManager.totalTowersUpgraded},
            {"Anxiety Reached: ", "100%"},
            {"Total Towers Placed", SplytManager.totalTowersPlaced},
        };

        // Power-up counts are included only when used at least once.
        if (SplytManager.totalFlashlightsUsed > 0)
            properties.Add("Flashlights Used", SplytManager.totalFlashlightsUsed);
        if (SplytManager.totalFreezeUsed > 0)
            properties.Add("Flash Freeze Used", SplytManager.totalFreezeUsed);
        if (SplytManager.totalRewindsUsed > 0)
            properties.Add("Rewinds Used", SplytManager.totalRewindsUsed);

        SplytManager.SendEvent("Game:Results", properties);

        SplytManager.RecordFirstTry(Application.loadedLevelName);

        // Session totals are zeroed after reporting so the next attempt counts from zero.
        SplytManager.totalTowersPlaced = 0;
        SplytManager.totalTowersSold = 0;
        SplytManager.totalTowersUpgraded = 0;
        SplytManager.totalFlashlightsUsed = 0;
        SplytManager.totalFreezeUsed = 0;
        SplytManager.totalRewindsUsed = 0;
        SplytManager.totalCapsUsed = 0;

        // Losing the tutorial records its last step as failed and sends that to Mixpanel.
        if (Application.loadedLevelName == "BedroomTutorial")
        {
            PlayerPrefs.SetString("TutorialLastStep", "failed");

            var did = Mixpanel.DistinctID;
            var props = new Dictionary<string, System.Object>{
                { "Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep") }
            };
            Mixpanel.SendPeople(did, props);

            PlayerPrefs.Save();
        }

        // Plays this object's own AudioSource as the loss sound at master times effects volume.
        OptionsManager options = FindObjectOfType<OptionsManager>();
        this.GetComponent<AudioSource>().volume = options.effectsVolume * options.masterVolume;
        this.GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Elapsed real time t drives three eased offsets, (clamp01(start - 2t))². The box starts at 1,
    /// is 0.25 at t = 0.25 s and 0 from 0.5 s on. The buttons start at 1.2 and 1.4, so they stay
    /// fully off-screen for 0.1 s and 0.2 s and settle at 0.6 s and 0.7 s. The box drops in from
    /// above and the buttons rise from below.
    /// </summary>
    void OnGUI()
    {
        if (gameOver)
        {
            float boxOffset = Mathf.Pow(Mathf.Clamp01(1f - (Time.realtimeSinceStartup - timeOffset) * 2), 2);
            float buttonOffer1 = Mathf.Pow(Mathf.Clamp01(1.2f - (Time.realtimeSinceStartup - timeOffset) * 2), 2);
            float buttonOffer2 = Mathf.Pow(Mathf.Clamp01(1.4f - (Time.realtimeSinceStartup - timeOffset) * 2), 2);
            GUI.skin = skin;
            // Padding and font size scale with screen height so the panel looks alike on any
            // resolution.
            skin.box.padding.top = Mathf.RoundToInt(Screen.height * 0.05f);
            skin.box.fontSize = Mathf.RoundToInt(Screen.height * 0.1f);
            // Reapplied on every GUI call so time stays stopped while the panel is up.
            Time.timeScale = 0;
            GUI.Box(new Rect(Screen.width * 0.18f, (Screen.height * (0.2f - boxOffset)), Screen.width * 0.64f, Screen.height * 0.45f), "<size=" + (Screen.width * 0.1f) + ">Game Over!</size>");

            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * (0.45f + buttonOffer1), Screen.width * 0.3f, Screen.height / 6), "Retry"))
            {
                //Reset game time speed
                Time.timeScale = originalTimeScale;
                Time.fixedDeltaTime = originalFixedDeltaTime;
                gameOver = false;
                // Scenes with build index 8 or higher go through the towerSelector scene after
                // storing CameFrom and IntLevelWanted for it; lower indices reload directly.
                if (Application.loadedLevel >= 8)
                {
                    PlayerPrefs.SetString("CameFrom", "Other");
                    PlayerPrefs.SetInt("IntLevelWanted", Application.loadedLevel);
                    PlayerPrefs.Save();
                    Application.LoadLevel("towerSelector");
                } else
                { 
                    //Reload current level
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            else if (GUI.Button(new Rect(Screen.width / 2, Screen.height * (0.45f + buttonOffer2), Screen.width * 0.3f, Screen.height / 6), "Menu"))
            {
                Time.timeScale = originalTimeScale;
                Time.fixedDeltaTime = originalFixedDeltaTime;
                gameOver = false;
                // Build index 0 is loaded as the menu.
                Application.LoadLevel(0);
            }
        }
    }
}
