/*
 * Each LateUpdate copies the mouse, or the first touch when no mouse is present, into
 * UniversalInput. It derives one-frame press and release from the change in down and projects the
 * pointer onto the ground plane. On a press it sends OnUniversalUp to the object under the pointer
 * unless UIManager reports a UI hit.
 */
using UnityEngine;

/*
 * Set up a laggy, inefficient, but allencompasing per-frame-update out of input motherload.
 * Expect detailed commenting and explanations.
 */

/// <summary>
/// Handles Input from both PC & Mobile, and dumps it into the global UniversalInput class
/// </summary>
public class InputManager : MonoBehaviour 
{
	/// <summary>
	/// Updates the universal input state once per frame, after all other updates.
	/// </summary>
	private void LateUpdate ()
	{
		//Handle PC/Mobile differences.
		bool old = UniversalInput.down;
		// old holds last frame's down, so press is true only on the frame down turns on: false
		// then true gives press, and a second true frame clears it.
		if (Input.mousePresent)
		{
			//PC
			UpdatePC ();
		}
		else
		{
			//Mobile
			UpdateMobile ();
		}
		//Handle updating the single frame up/down/press logic:
		if (UniversalInput.down && !old)
		{
			UniversalInput.press = true;
		}
		else
		{
			UniversalInput.press = false;
		}
		if (!UniversalInput.down && old)
		{
			UniversalInput.release = true;
		}
		else 
		{
			UniversalInput.release = false;
		}

		//Update the world location of the press in the world coordinate system
		Ray touch = GetComponent<Camera> ().ScreenPointToRay (new Vector3 (UniversalInput.x, UniversalInput.y, 0));
		Plane ground = new Plane (Vector3.up, Vector3.zero);
		float distance = 0;
		if (ground.Raycast (touch, out distance))
		{
			UniversalInput.worldLocation = touch.GetPoint (distance);
		}

		if (UniversalInput.press)
		{
			//Only pass the press on to the world if the UI didn't catch it
			GameObject UIobj = UIManager.CheckUIClick (new Vector3 (UniversalInput.x, UniversalInput.y, 0), false);
			RaycastHit hit;
			if (UIobj == null && Physics.Raycast (touch, out hit))
			{
				// Sent on the press frame, to the first collider the same ray hits.
				hit.transform.gameObject.SendMessage ("OnUniversalUp", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Updates pc.
	/// </summary>
	private void UpdatePC ()
	{
		UniversalInput.x = (int) Input.mousePosition.x;
		UniversalInput.y = (int) Input.mousePosition.y;
		UniversalInput.down = Input.GetButton ("Fire1");
	}


	/// <summary>
	/// Updates the mobile.
	/// </summary>
	private void UpdateMobile ()
	{
		// With no touches, x and y keep the last touch position.
		if (Input.touchCount == 0)
		{
			UniversalInput.down = false;
		}
		else
		{
			UniversalInput.down = true;
			UniversalInput.x = (int) Input.GetTouch (0).position.x;
			UniversalInput.y = (int) Input.GetTouch (0).position.y;
		}
	}
}
