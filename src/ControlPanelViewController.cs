/*
 * Runs the pause, settings and fast-forward buttons and sets the game's time scale. Start stores
 * the instance in a static field that the static methods rely on, so those methods only work after
 * Start has run. Pause and settings presses share Paused and originaltimeScale: pausing saves the
 * current scale and sets it to zero, and unpausing restores it. Fast-forward multiplies time by
 * fastFactor and slows Casey's animators by the same factor.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Contains code for handling clicks and presses to the control panel buttons
/// (FF and Settings buttons in bottom left of Room).
/// </summary>
public class ControlPanelViewController : MonoBehaviour
{
    /// <summary>
    /// Set in Start; SetTimeScale and SetFastForward read through it.
    /// </summary>
    private static ControlPanelViewController _instance;

    public Image PlayBtnImage;
    public Image FastForwardBtnImage;
    public Image SettingsBtnImage;
    public Sprite PlaySprite;
    public Sprite FastForwardSprite;
    public Sprite AltSettingBtn;

    /// <summary>
    /// Time scale saved at the moment of pausing, so unpausing returns to normal or fast speed as
    /// it was before.
    /// </summary>
    private float originaltimeScale;
    /// <summary>
    /// True while the pause button holds the game paused; the settings button then keeps it paused
    /// and does nothing else.
    /// </summary>
    public bool stayPausedSon;

    private Animator CaseyAnim;
    private Animator CaseyShadowAnim;
    private GridManager gridManager;

    public float fastFactor = 2;
    public static bool Paused { get; private set; }
    public static float FastFactor { get; private set; }
    public bool GoFast { get; private set; }

    private void Start()
    {
        _instance = this;
        Paused = false;
        GoFast = false;
        Time.timeScale = 1.0f;
        FastFactor = fastFactor;

        gridManager = FindObjectOfType<GridManager>();
        CaseyAnim = GameObject.Find("Casey").GetComponent<Animator>();
        if (GameObject.Find("CaseyShadow")){
            CaseyShadowAnim = GameObject.Find("CaseyShadow").GetComponent<Animator>();
        }
    }


    public static void SetTimeScale()
    {
        if (Paused)
            Time.timeScale = 0.0f;
        else
            Time.timeScale = _instance.GoFast ? FastFactor : 1.0f;
    }

    public static void SetFastForward(bool fast)
    {
        // Turns fast-forward off, then reapplies the normal time scale and Casey's animator
        // speeds.
        _instance.GoFast = false; // default/false
        _instance.CauseFastForward();
    }

    public void OnPauseBtnPressed(Button sender)
    {
        if (!Paused)
        {
            Paused = true;
            stayPausedSon = true;
        }
        else if (Paused)
        {
            Paused = false;
            stayPausedSon = false;
        }

        // swap sprites
        var oldSprite = PlayBtnImage.sprite;
        // The displayed sprite and the spare sprite trade places, so each press shows the other
        // icon.
        PlayBtnImage.sprite = PlaySprite;
        PlaySprite = oldSprite;

        // Time only freezes while a night is running and the game is not over; otherwise the else
        // branch restores the saved scale.
        if (NightManager.instance != null && !NightManager.instance.nightOver && Paused && !GameObject.Find("AnxietyCounter").GetComponent<AnxietyCounter>().gameOver)
        {
            originaltimeScale = Time.timeScale;
            Time.timeScale = 0.0f;
            // While paused the grid lines are shown; on a wave whose onlyFirstSpawnBound is set,
            // the later lines are hidden again.
            gridManager.EnableAllLines();
            if (NightManager.instance.night.waves[NightManager.instance.night.currentWaveIndex].onlyFirstSpawnBound)
            {
                gridManager.DisableLaterLines();
            }
        }
        else
        {
            Time.timeScale = originaltimeScale;
            gridManager.DisableAllLines();
        }
    }

    public void OnSettingsBtnPressed(Button sender)
    {
        bool unPauseTrue = true;
        // When the pause button has already paused the game, the settings button returns early, so
        // closing settings cannot unpause it.
        if (!Paused && stayPausedSon == false)
        {
            Paused = true;
        }
        else if (stayPausedSon == unPauseTrue)
        {
            Paused = true;
            return;
        }
        else
        {
            Paused=false;
        }

        // swap sprites
        var oldSprite = SettingsBtnImage.sprite;
        SettingsBtnImage.sprite = AltSettingBtn;
        AltSettingBtn = oldSprite;

        if (NightManager.instance != null && !NightManager.instance.nightOver && OptionsManager.instance.displayOptions)
        {
            OptionsManager.instance.displayOptions = false;
        }
        else if (NightManager.instance != null && !NightManager.instance.nightOver && !OptionsManager.instance.displayOptions)
        {
            OptionsManager.instance.displayOptions = true;
        }

        if (NightManager.instance != null && !NightManager.instance.nightOver && Paused && !GameObject.Find("AnxietyCounter").GetComponent<AnxietyCounter>().gameOver)
        {
            originaltimeScale = Time.timeScale;
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = originaltimeScale;
        }
    }
    public void OnFastForwardBtnPressed(Button sender)
    {
        if (NightManager.instance != null && !NightManager.instance.nightOver)
        {
            NightManager.instance.hasClickedFastForward = true;
            // Toggling is refused while time is frozen, so fast-forward cannot start during a
            // pause.
            if (Time.timeScale != 0f)
            {
                GoFast = !GoFast;

                // swap sprites
                var oldSprite = FastForwardBtnImage.sprite;
                FastForwardBtnImage.sprite = FastForwardSprite;
                FastForwardSprite = oldSprite;

                CauseFastForward();
            }
            
        }
    }

    public void OnResumeBtnPressed()
    {
        OnSettingsBtnPressed(null);
    }

    private void CauseFastForward()
    {
        if (GoFast)
        {
            Time.timeScale = fastFactor;
            // Animator speed is multiplied by the time scale. With fastFactor 2 the scale becomes
            // 2 and Casey's speed 0.5, which keeps Casey at normal on-screen speed.
            CaseyAnim.speed = 1.0f / fastFactor;
            if(CaseyShadowAnim != null)
            {
                CaseyShadowAnim.speed = 1.0f / fastFactor;
            }
        }
        else
        {
            Time.timeScale = 1.0f;
            CaseyAnim.speed = 1.0f;
            if (CaseyShadowAnim != null)
            {
                CaseyShadowAnim.speed = 1.0f;
            }
        }
    }

    public static bool getPaused()
    {
        return Paused;
    }

}
