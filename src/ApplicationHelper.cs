/*
 * Static wrapper that asks Unity to quit the running application.
 */
using UnityEngine;

public static class ApplicationHelper
{

	public static void Quit()
	{
		Application.Quit();
	}
}
