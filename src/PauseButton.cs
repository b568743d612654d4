/*
 * Toggles pausing from a clickable icon. A click does nothing while any MenuButton is enabled.
 * Otherwise it flips the paused flag. When pausing during a night that is not over and not lost,
 * it swaps to the play icon, saves and zeroes Time.timeScale and shows the grid lines. In every
 * other case it clears the flag, restores the pause icon and the saved scale and hides the lines.
 */
using UnityEngine;

[System.Serializable]
public class PauseButton : UIElement 
{
	public Texture pauseIcon;
	public Texture playIcon;
	bool paused = false;
	/// <summary>
	/// Holds the scale that was active before pausing, so resuming restores it rather than always
	/// 1.
	/// </summary>
	private float originaltimeScale = 1;

	private bool gearClicked;

	private GridManager gridManager;

	protected override void Start()
	{
		GetComponent<Renderer>().material.mainTexture = pauseIcon;
		gridManager = GameObject.FindObjectOfType<GridManager>();

	}
	
	public override void OnClicked(Vector3 worldPosition)
	{
		MenuButton[] menuButtons = GameObject.FindObjectsOfType<MenuButton>();

		for(int i =0; i < menuButtons.Length;i++)
		{
			if(menuButtons[i].enabled)
			{
				gearClicked = true;
				break;
			}
			else
			{
				gearClicked = false;
			}
		}


		if(!gearClicked)
		{
			paused = !paused;
			Debug.Log("I am paused");

			if (NightManager.instance != null && !NightManager.instance.nightOver && paused && !GameObject.Find("AnxietyCounter").GetComponent<AnxietyCounter>().gameOver) 
			{
				GetComponent<Renderer>().material.mainTexture = playIcon;
				originaltimeScale = Time.timeScale;
				Time.timeScale = 0.0f;

				gridManager.EnableAllLines();

				if (NightManager.instance.night.waves[NightManager.instance.night.currentWaveIndex].onlyFirstSpawnBound)
					gridManager.DisableLaterLines();

			}
			else
			{
				paused = false;
				GetComponent<Renderer>().material.mainTexture = pauseIcon;
				Time.timeScale = originaltimeScale;

				gridManager.DisableAllLines();
			}
		}
	} 
	
	public override void OnClickAway(UIElement clickedElement = null)
	{

	}
}
