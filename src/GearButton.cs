/*
 * Toggles the pause state and the pause-menu buttons from a gear icon. A click that pauses during
 * a running night (when the game isn't over) shows every `MenuButton` and stops time. Any other
 * click hides them and restores the time scale saved at pause, so fast-forward survives a pause.
 */
using UnityEngine;

[System.Serializable]
public class GearButton : UIElement
{
	public Texture gearIcon;
	public Texture gearIconPressed;
	public bool paused;
	/// <summary>
	/// Time scale saved at the last pause. Example: pausing at fast-forward 5 stores 5, and the
	/// next click sets time back to 5 rather than to 1.
	/// </summary>
	private float originaltimeScale = 1f;
	
	protected override void Start()
	{
		GetComponent<Renderer>().material.mainTexture = gearIcon;
	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
		paused = !paused;
		
		GetComponent<Renderer>().material.mainTexture = paused ? gearIconPressed : gearIcon;
		
		Debug.Log("I am paused");
		
		// An open options panel is closed on any gear click during a night, whether it pauses or
		// unpauses.
		if(NightManager.instance != null && !NightManager.instance.nightOver && OptionsManager.instance.displayOptions) {
			OptionsManager.instance.displayOptions = !OptionsManager.instance.displayOptions;
		}
		
		if(NightManager.instance != null && !NightManager.instance.nightOver && paused && !GameObject.Find("AnxietyCounter").GetComponent<AnxietyCounter>().gameOver) {
			foreach(MenuButton button in FindObjectsOfType<MenuButton>()) {
				button.enabled = true;
				button.GetComponent<Renderer>().enabled = true;
				button.GetComponent<Collider>().enabled = true;
			}
			
			originaltimeScale = Time.timeScale;
			Time.timeScale = 0;
		}
		else {
			foreach(MenuButton button in FindObjectsOfType<MenuButton>()) {
				button.enabled = false;
				button.GetComponent<Renderer>().enabled = false;
				button.GetComponent<Collider>().enabled = false;
			}
			Time.timeScale = originaltimeScale;
		}
	}	
	
	public override void OnClickAway(UIElement clickedElement = null) {}
}
