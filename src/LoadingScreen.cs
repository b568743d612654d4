/*
 * Keeps a single loading-screen object alive across scene loads and, while Unity reports a level
 * load in progress, draws the assigned texture over the whole screen.
 */
using UnityEngine;

/// <summary>
/// Loading screen.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	//Our persistent singleton
	public static LoadingScreen instance;
	
	//A sprite to display as our background immage
	public Texture loadingScreen;
	
	//Whether or not to actually display the loading screen
	public bool showLoadingScreen = true;

	private void Awake ()
	{
		//If the instance doesn't exist, then this is the first instance, and should be kept.
		if (instance == null)
		{
			instance = this;
		}
		//If the instance exists, destroy our new instance
		PersistentObjectStep2 ();
	}

	/// <summary>
	/// Persistents the object step2.
	/// </summary>
	private void PersistentObjectStep2 ()
	{
		//If there are extra duplicate instances of this object, destroy them as well.
		if (instance != this)
		{
			// Any later copy destroys its own GameObject, so only the first instance survives and
			// is marked DontDestroyOnLoad.
			Destroy (gameObject);
		}
		else
		{
			DontDestroyOnLoad (gameObject);
		}

	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	private void OnGUI ()
	{
		if (showLoadingScreen && Application.isLoadingLevel && (loadingScreen != null))
		{
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loadingScreen);
		}
	}
}
