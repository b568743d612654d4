// Stand-in for the AppsFlyer analytics plug-in. The server can't be had: each tracked launch is
// appended as a JSON line to analytics.log under Application.persistentDataPath (see AnalyticsLog
// in Mixpanel.cs).
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
	static string appsFlyerKey = string.Empty;

	public static void setAppsFlyerKey(string key)
	{
		appsFlyerKey = key ?? string.Empty;
	}

	public static void trackAppLaunch()
	{
		Debug.Log("AppsFlyer event: launch" + (appsFlyerKey.Length == 0 ? " (no key set)" : string.Empty));
		AnalyticsLog.Append(new Dictionary<string, object> {
			{ "type", "appsflyer" },
			{ "event", "launch" }
		});
	}
}
