/*
 * Implements a menu entry that exists as a world-space object in front of the UI camera for clicks
 * and as an IMGUI label drawn each frame. Start names the object after its MenuOption, places and
 * scales it from position and maxSize, and shows or hides it per displayAtStart. While
 * OptionsManager shows options clicks are ignored; otherwise a click loads a scene, hides every
 * MenuButton to open options, or resumes through the GearButton.
 */
using UnityEngine;

public class MenuButton : UIElement 
{
	public MenuOption option;

	public GUISkin terrrorSkin;


	public bool displayAtStart = true;

	protected override void Start()
	{
		switch(option)
		{
		case MenuOption.Resume:
			name = "Resume";
			break;
		case MenuOption.Menu:
			name = "Menu";
			break;
		case MenuOption.Options:
			name = "Options";
			break;
		case MenuOption.Restart:
			name = "Restart";
			break;
		case MenuOption.Continue:
			name = "Continue";
			break;
		default:
			break;
		}

		base.Start ();

		GUI.depth = 1;

		icon = terrrorSkin.button.active.background;

		// position is normalised with y from the top, as OnGUI uses it, so y is flipped for screen
		// space: (0.5, 0.25) on 800×600 gives (400, 450). Adding the camera's forward vector puts
		// the object one unit ahead of the camera.
		Vector3 buttonPos = new Vector3 (position.x * Screen.width, (1.0f - position.y) * Screen.height, 0.0f);
		Vector3 worldPos = UICam.ScreenToWorldPoint ( buttonPos ) + UICam.transform.forward;
		transform.position = worldPos;
		transform.localScale = new Vector3 ( maxSize.x * 2.0f, maxSize.y * 2.0f, 1.0f );

		enabled = displayAtStart;

		GetComponent<Renderer> ().enabled = displayAtStart;
		GetComponent<Collider> ().enabled = displayAtStart;

		// The label font scales with screen height: 600 pixels gives 37.
		terrrorSkin.label.fontSize = Screen.height / 16;
	}

	void OnGUI()
	{
		GUI.depth = 1;

		GUI.skin = terrrorSkin;

		float width = maxSize.x * Screen.width;
		float height = maxSize.y * Screen.height;

		GUI.Label ( new Rect ( ( position.x * Screen.width ) - ( width / 2.0f ), ( position.y * Screen.height ) - ( height / 2.0f ),
		                      width, height ), name );
	}

	public override void OnClicked ( Vector3 worldPosition )
	{
		if ( !OptionsManager.instance.displayOptions )
			Trigger ();
	}

	public override void OnClickAway(UIElement clickedElement = null)
	{

	}

	private void Trigger()
	{
		switch(this.option)
		{
		case MenuOption.Continue:
			if (!OptionsManager.instance.displayOptions)
				Continue ();
			break;
		case MenuOption.Options:
			DisplayOptions ();
			break;
		case MenuOption.Menu:
			if (!OptionsManager.instance.displayOptions)
				BackToMenu ();
			break;
		case MenuOption.Resume:
			Resume ();
			break;
		case MenuOption.Restart:
			if (!OptionsManager.instance.displayOptions)
				Restart ();
			break;
		default:
			break;
		}
	}

	private void DisplayOptions()
	{
		if ( !OptionsManager.instance.displayOptions )
		{
			OptionsManager.instance.displayOptions = true;

			MenuButton[] buttons = GameObject.FindObjectsOfType<MenuButton> ();

			foreach ( MenuButton button in buttons )
			{
				button.enabled = false;
				button.GetComponent<Renderer> ().enabled = false;
				button.GetComponent<Collider> ().enabled = false;
			}
		}
	}

	void BackToMenu()
	{
		Debug.Log ("Back To Menu");
		// timeScale carries over scene loads, so it is reset to 1 before leaving.
		Time.timeScale = 1.0f;
		Application.LoadLevel ( 0 );
	}

	void Restart()
	{
		Debug.Log ("Restart");
		Time.timeScale = 1.0f;
		Application.LoadLevel ( Application.loadedLevel );
	}

	void Continue()
	{
		Debug.Log ("Continue");
		int nextScene = Application.loadedLevel + 1;
		// Past the last scene in the build, Continue wraps to scene 0.
		if ( nextScene >= Application.levelCount )
		{
			Application.LoadLevel ( 0 );
		}
		else
		{
			Application.LoadLevel ( nextScene );
		}
	}

	void Resume()
	{
		FindObjectOfType<GearButton> ().OnClicked ( transform.position );
	}
}
