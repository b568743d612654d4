/*
 * Places UI elements in front of the UI Camera and finds the element under a screen point.
 * AddUIElement copies a prefab as a child of the UI Camera at a viewport position (y counted from
 * the bottom, as WorldToScreenPoint gives it) and hands a tower menu its tower. CheckUIClick returns
 * the element whose collider covers the point, and on a click tells it and the others.
 */
using UnityEngine;

public static class UIManager
{
	public static GameObject AddUIElement(UIElement prefab, Vector3 position, GameObject owner)
	{
		GameObject uiCamera = GameObject.Find("UI Camera");
		Camera cam = uiCamera.GetComponent<Camera>();

		GameObject element = Object.Instantiate(prefab.gameObject) as GameObject;
		element.transform.parent = uiCamera.transform;
		element.transform.localRotation = Quaternion.identity;
		element.transform.localPosition = new Vector3((position.x * 2f - 1f) * cam.orthographicSize * cam.aspect, (position.y * 2f - 1f) * cam.orthographicSize, position.z);

		UIElement ui = element.GetComponent<UIElement>();
		ui.position = new Vector2(position.x, 1f - position.y);

		TowerMenu menu = ui as TowerMenu;
		if (menu != null)
			menu.tower = owner;

		return element;
	}

	public static GameObject CheckUIClick(Vector3 screenPoint, bool click)
	{
		GameObject uiCamera = GameObject.Find("UI Camera");
		if (uiCamera == null)
			return null;
		Camera cam = uiCamera.GetComponent<Camera>();

		UIElement hit = null;
		UIElement[] elements = Object.FindObjectsOfType<UIElement>();
		foreach (UIElement element in elements)
		{
			Collider col = element.GetComponent<Collider>();
			if (col == null || !col.enabled)
				continue;

			Bounds bounds = col.bounds;
			Vector3 min = cam.WorldToScreenPoint(bounds.min);
			Vector3 max = cam.WorldToScreenPoint(bounds.max);
			Rect rect = new Rect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Abs(max.x - min.x), Mathf.Abs(max.y - min.y));
			if (rect.Contains(new Vector2(screenPoint.x, screenPoint.y)))
				hit = element;
		}

		if (click)
		{
			foreach (UIElement element in elements)
			{
				if (element == hit)
					element.OnClicked(cam.ScreenToWorldPoint(screenPoint));
				else
					element.OnClickAway(hit);
			}
		}

		return hit == null ? null : hit.gameObject;
	}
}
