/*
 * Draws a themed immediate-mode button that loads the "Menu" scene.
 */
using UnityEngine;

public class LevelSelectBackToMenu : MonoBehaviour {

	public GUISkin terrorSkin;//terror skin
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI () {
		GUI.skin = terrorSkin; //this customizes the "BacktoMenu" by matching with the theme the game
		
		// Sizes scale with the screen: at 1920×1080 the button starts at x 96, y 877 and is about
		// 349×196.
		if(GUI.Button(new Rect(Screen.width / 20, Screen.height * 13/ 16, Screen.width / 5.5F, Screen.height / 5.5F), "Back To \nMenu")){
		
			Application.LoadLevel("Menu");
		}
	}
}
