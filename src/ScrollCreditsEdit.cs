/*
 * Fills a TextMesh from a text asset and drifts it upward each frame, like the credits scroller.
 * It also offers ReturnToMenu, which loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollCreditsEdit : MonoBehaviour 
{
	public TextAsset creditsText;
	public GUISkin terrorSkin;
	
	public float speed = 1;
	public float buttonScaling = 4;
	
	private string credits = string.Empty;
	private TextMesh textMesh;
	
	void Start () 
	{
		if(creditsText)
		{
			credits = creditsText.text;
				
			textMesh = GetComponent<TextMesh>();
			textMesh.text = credits;
		}
	}
	
	void Update () 
	{
		if(Application.isPlaying) 
		{
			transform.position += Vector3.up * speed * Time.deltaTime;
		}
	}

	public void ReturnToMenu()
	{
		// Tints an object named Text red before loading scene 0; that lookup must find the object.
		GameObject.Find ("Text").GetComponent<Text> ().color = Color.red;
		Application.LoadLevel(0);
	}
}
