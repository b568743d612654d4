/*
 * Turns the game's clock speed up and down from a clickable icon. Each click during a night flips
 * between normal time and `fastFactor` times normal, and swaps the icon to match. The Casey
 * animators (and the shadow's, if that object exists) are slowed by the same factor so they keep
 * their on-screen pace. `Update` puts everything back to normal speed once the night is over.
 */
using UnityEngine;

[System.Serializable]
public class FastForwardButton : UIElement
{
	public Texture fastForwardIcon;
	public Texture playIcon;
	public bool goFast;
	public float fastFactor = 5f;

	private Animator CaseyAnim;
	private Animator CaseyShadowAnim;

	void Update() {
		if(NightManager.instance != null && NightManager.instance.nightOver) {
			GetComponent<Renderer>().material.mainTexture = fastForwardIcon;
			Time.timeScale = 1;
			// Reset together with `Time.timeScale` so Casey's speed stays the inverse of the time
			// scale: 1 × 1 = 1.
			CaseyAnim.speed = 1;
			if(CaseyShadowAnim != null) {
				CaseyShadowAnim.speed = 1;
			}
		}
	}
	
	protected override void Start()
	{
		GetComponent<Renderer>().material.mainTexture = fastForwardIcon;
		CaseyAnim = GameObject.Find("Casey").GetComponent<Animator>();
		if(GameObject.Find("CaseyShadow")) {
			CaseyShadowAnim = GameObject.Find("CaseyShadow").GetComponent<Animator>();
		}
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
		if(NightManager.instance != null && !NightManager.instance.nightOver) {
			NightManager.instance.hasClickedFastForward = true;
			// A zero time scale means the game is paused, so clicks then change nothing; the speed
			// can't be toggled under the pause.
			if(Time.timeScale != 0) {
				goFast = !goFast;
				if(goFast) {
					GetComponent<Renderer>().material.mainTexture = playIcon;
					Time.timeScale = fastFactor;
					// Animator speed multiplies with the time scale, so the two cancel: with
					// `fastFactor` 5, time runs at 5 and Casey at 0.2, which gives 5 × 0.2 = 1.
					CaseyAnim.speed = 1.0f/fastFactor;
					if(CaseyShadowAnim != null) {
						CaseyShadowAnim.speed = 1.0f/fastFactor;
					}
				}
				else {
					GetComponent<Renderer>().material.mainTexture = fastForwardIcon;
					Time.timeScale = 1;
					CaseyAnim.speed = 1;
					if(CaseyShadowAnim != null) {
						CaseyShadowAnim.speed = 1;
					}
				}
			}
		}
	}
	
	public override void OnClickAway(UIElement clickedElement = null) {}
	
}
