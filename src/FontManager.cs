/*
 * Picks the shared GUI skin's font by screen width: normalFont above 1500 pixels, smallFont
 * otherwise.
 */
using UnityEngine;

public class FontManager : MonoBehaviour {

	public GUISkin mainSkin;
	
	public Font normalFont;
	public Font smallFont;

	// Use this for initialization
	void Start () {
		if(Screen.width > 1500)
        {
			mainSkin.font = normalFont;
        }
        else
        mainSkin.font = smallFont;
		
	}
	
}
