// Stand-in for the Mixpanel analytics client. The analytics server can't be had: each event and
// each people update is appended as one JSON line to analytics.log under
// Application.persistentDataPath (the AnalyticsLog helper here is shared with the AppsFlyer stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Mixpanel
{
	public static string DistinctID { get; set; } = string.Empty;
	public static string Token { get; set; } = string.Empty;
	public static Dictionary<string, object> SuperProperties { get; } = new Dictionary<string, object>();

	public static void SendEvent(string name)
	{
		SendEvent(name, null);
	}

	// The event's own properties win over super properties of the same name.
	public static void SendEvent(string name, Dictionary<string, object> properties)
	{
		var merged = new Dictionary<string, object>();
		if (SuperProperties != null)
		{
			foreach (KeyValuePair<string, object> pair in SuperProperties)
				merged[pair.Key] = pair.Value;
		}
		if (properties != null)
		{
			foreach (KeyValuePair<string, object> pair in properties)
				merged[pair.Key] = pair.Value;
		}
		Debug.Log("Mixpanel event: " + name);
		AnalyticsLog.Append(new Dictionary<string, object> {
			{ "type", "event" },
			{ "event", name },
			{ "properties", merged }
		});
	}

	public static void SendPeople(string distinctId, Dictionary<string, object> properties)
	{
		AnalyticsLog.Append(new Dictionary<string, object> {
			{ "type", "people" },
			{ "distinct_id", distinctId },
			{ "properties", properties ?? new Dictionary<string, object>() }
		});
	}
}

// Appends one JSON object per line to <persistentDataPath>/analytics.log.
internal static class AnalyticsLog
{
	const string FileName = "analytics.log";
	static readonly object writeLock = new object();

	internal static void Append(Dictionary<string, object> record)
	{
		string line = Facebook.MiniJSON.Json.Serialize(record);
		try
		{
			string folder = Application.persistentDataPath;
			lock (writeLock)
			{
				Directory.CreateDirectory(folder);
				File.AppendAllText(Path.Combine(folder, FileName), line + "\n");
			}
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
		{
			Debug.LogWarning("Analytics log not written (" + e.Message + "): " + line);
		}
	}
}
