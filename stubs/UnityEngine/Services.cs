// Stands in for the services the Unity engine gives the game: PlayerPrefs (real, kept in a file
// under Application.persistentDataPath), Resources.Load (files beside the build in Resources/),
// TextAsset, the Social sign-in service (nothing to reach: sign-in refused, reports answered
// false), the Android Java bridge (no device: no activity), SystemInfo and QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// Saved settings. Values live in memory; Save writes them all to PlayerPrefs.txt under
	// Application.persistentDataPath, one a line: type letter (i, f, s), tab, key, tab, value,
	// with backslash, tab and line breaks escaped, numbers in the invariant culture.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static readonly object s_Lock = new object();
		static Dictionary<string, object> s_Values;
		static string s_LoadedFrom;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		// A key holding another type reads as the default, as in the engine.
		public static int GetInt(string key, int defaultValue)
		{
			object value = Get(key);
			return value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value = Get(key);
			return value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object value = Get(key);
			return value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock)
				return key != null && Values().ContainsKey(key);
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
				Values().Clear();
		}

		public static void Save()
		{
			lock (s_Lock)
			{
				Dictionary<string, object> values = Values();
				string folder = Application.persistentDataPath;
				Directory.CreateDirectory(folder);
				StringBuilder text = new StringBuilder();
				foreach (KeyValuePair<string, object> pair in values.OrderBy(p => p.Key, StringComparer.Ordinal))
				{
					string type;
					string value;
					if (pair.Value is int)
					{
						type = "i";
						value = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
					}
					else if (pair.Value is float)
					{
						type = "f";
						value = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
					}
					else
					{
						type = "s";
						value = (string)pair.Value;
					}
					text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
				}
				string path = Path.Combine(folder, FileName);
				string temp = path + ".tmp";
				File.WriteAllText(temp, text.ToString(), new UTF8Encoding(false));
				File.Move(temp, path, true);
			}
		}

		// Host-facing: every key and its value (int, float or string), sorted by key.
		public static IEnumerable<KeyValuePair<string, object>> All()
		{
			lock (s_Lock)
				return Values().OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
		}

		// Host-facing: forgets the values in memory, so the next access reads the file again.
		public static void Reload()
		{
			lock (s_Lock)
			{
				s_Values = null;
				s_LoadedFrom = null;
			}
		}

		static object Get(string key)
		{
			lock (s_Lock)
			{
				object value;
				return key != null && Values().TryGetValue(key, out value) ? value : null;
			}
		}

		static void Set(string key, object value)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			lock (s_Lock)
				Values()[key] = value;
		}

		// The values in memory, read from the file on first use and again when
		// persistentDataPath has moved (a test pointing it at a new folder).
		static Dictionary<string, object> Values()
		{
			string folder = Application.persistentDataPath;
			if (s_Values != null && s_LoadedFrom == folder)
				return s_Values;
			s_Values = Load(Path.Combine(folder, FileName));
			s_LoadedFrom = folder;
			return s_Values;
		}

		static Dictionary<string, object> Load(string path)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return values;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i":
						int i;
						if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
							values[key] = i;
						break;
					case "f":
						float f;
						if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
							values[key] = f;
						break;
					case "s":
						values[key] = value;
						break;
				}
			}
			return values;
		}

		static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				switch (c)
				{
					case '\\': escaped.Append("\\\\"); break;
					case '\t': escaped.Append("\\t"); break;
					case '\n': escaped.Append("\\n"); break;
					case '\r': escaped.Append("\\r"); break;
					default: escaped.Append(c); break;
				}
			}
			return escaped.ToString();
		}

		static string Unescape(string text)
		{
			StringBuilder plain = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c != '\\' || i + 1 >= text.Length)
				{
					plain.Append(c);
					continue;
				}
				char next = text[++i];
				switch (next)
				{
					case 't': plain.Append('\t'); break;
					case 'n': plain.Append('\n'); break;
					case 'r': plain.Append('\r'); break;
					default: plain.Append(next); break;
				}
			}
			return plain.ToString();
		}
	}

	// A text file asset.
	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text ?? "";
		}

		public string text
		{
			get { return m_Text; }
		}
	}

	// Assets under the build's Resources folder (src/Resources, copied beside the build output).
	public static class Resources
	{
		// Reads Resources/PATH (or PATH.json, PATH.txt) as a text asset named after the file;
		// null when there is no such file.
		public static Object Load(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string candidate in new[] { path, path + ".json", path + ".txt" })
			{
				string file = Path.Combine(folder, candidate);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
			}
			return null;
		}
	}

	// The platform's sign-in and achievements service: nobody to reach here.
	public static class Social
	{
		static readonly ILocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser
		{
			get { return s_LocalUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: would report progress " + progress.ToString(CultureInfo.InvariantCulture) + " on " + achievementID + "; no service, answered false");
			if (callback != null)
				callback(false);
		}

		sealed class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: would sign the local user in; no service, refused");
				if (callback != null)
					callback(false);
			}
		}
	}

	// The bridge to Java objects on Android; there is no device, so no class answers.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class SystemInfo
	{
		static string s_DeviceId;

		// A stable id for this machine: a hash of its name.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceId == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
					s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return s_DeviceId;
			}
		}
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}
}
