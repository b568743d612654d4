/*
 * Replays the first animation state at random intervals of 0.2 to 1 second. When two animations
 * are set, it also toggles an animator bool on each replay.
 */
using UnityEngine;

public class Spiderblink : MonoBehaviour 
{
	public int animationCount = 1;
	private bool animID;
		
	void Start () 
	{
		Blink ();
	}
	
	void Blink()
	{
		GetComponent<Animator>().Play(0);
		
		if (animationCount == 2)
		{
			GetComponent<Animator>().SetBool("Bool", animID);
			animID = !animID;
		}
		
		Invoke ("Blink", Random.Range (0.2f, 1f));
	}
		
}
