/*
 * Static pointer state that InputManager rewrites once per frame from either the mouse or the
 * first touch, so other code reads one set of values whatever the device. Screen position is in
 * pixels, press and release are one-frame edges of down, and worldLocation is the pointer's hit on
 * the y = 0 plane.
 */
using UnityEngine;

/// <summary>
/// Universal input, that allows easier differentiation between mobile and PC
/// </summary>
public static class UniversalInput 
{
	//Position in world space and screen space
	public static int x;
	public static int y;
	
	//State (single frame press, long periods of time, and releases)
	public static bool press;
	public static bool release;
	public static bool down;

	//World-space clicking overridden by GUI space
	public static bool guiCapture;

	//Where in the worldspace it is on the ground plane
	public static Vector3 worldLocation;

	/// <summary>
	/// Checks if this press is in the given rectangle
	/// </summary>
	/// <returns><c>true</c>, if this instance is within the given rectangle, <c>false</c> otherwise.</returns>
	/// <param name="bounds">Screen space bounds.</param>
	public static bool inRect (Rect bounds) 
	{
		// Strict comparisons put the border outside: for Rect(10,10,20,20), x = 10 gives false and
		// (15,15) gives true.
		return x > bounds.x && y > bounds.y&& x < (bounds.x + bounds.width) && y < (bounds.y + bounds.height);
	}

	/// <summary>
	/// Checks if this press is in the given rectangle
	/// </summary>
	/// <returns><c>true</c>, if this instance is within the given rectangle, <c>false</c> otherwise.</returns>
	/// <param name="bounds">World space transform that we translate into screen space.</param>
	public static bool inRect (Bounds bounds, Camera cam) 
	{
		Vector2 lowerLeftForward = cam.WorldToScreenPoint (bounds.center + bounds.extents);
		// Only the two opposite corners, center plus and minus extents, are projected; the
		// rectangle's y is taken as Screen.height minus the first corner's screen y.
		Vector2 topRightRear = cam.WorldToScreenPoint (bounds.center - bounds.extents);

		Rect screenBounds = new Rect (topRightRear.x, Screen.height - lowerLeftForward.y,
		                         lowerLeftForward.x - topRightRear.x, lowerLeftForward.y - topRightRear.y);
		
		return x > screenBounds.x && y > screenBounds.y && x < (screenBounds.x + screenBounds.width)
			&& y < (screenBounds.y + screenBounds.height);
	}
}
