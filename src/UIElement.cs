/*
 * Base for the clickable elements drawn by the UI Camera: the pause, gear, fast-forward and menu
 * buttons, the tower icons, the tower menu buttons and the power-up buttons. position and maxSize
 * are fractions of the screen with y counted from the top. UIManager finds the element under a
 * press and calls OnClicked on it and OnClickAway on the others.
 */
using UnityEngine;

public class UIElement : MonoBehaviour
{
	public Texture icon;
	public Vector2 position;
	public Vector2 maxSize = new Vector2(0.1f, 0.1f);

	protected Camera UICam;

	protected virtual void Start()
	{
		GameObject uiCamera = GameObject.Find("UI Camera");
		if (uiCamera != null)
			UICam = uiCamera.GetComponent<Camera>();
	}

	protected virtual void Update()
	{
	}

	public virtual void OnClicked(Vector3 worldPosition)
	{
	}

	public virtual void OnClickAway(UIElement clickedElement = null)
	{
	}
}
