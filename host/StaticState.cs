// Puts the static fields of the game, the plug-in stand-ins and the host's scenes back to the
// values they had when the process started, so that a new session starts as a new process would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Host
{
	static class StaticState
	{
		/// <summary>
		/// Each static field with a copy of its value, taken at the first Restore; null until then.
		/// </summary>
		static List<KeyValuePair<FieldInfo, object>> snapshot;

		static IEnumerable<FieldInfo> Fields()
		{
			Assembly[] assemblies = { typeof(NightManager).Assembly, typeof(Mixpanel).Assembly, typeof(StaticState).Assembly };
			foreach (Assembly a in assemblies)
				foreach (Type t in a.GetTypes())
				{
					// Skips StaticState and Session so the snapshot, Log and Echo survive a
					// restore.
					if (t.IsGenericTypeDefinition || t == typeof(StaticState) || t == typeof(Session)) continue;
					// Runs static initializers first, so the snapshot holds initial values rather
					// than defaults.
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral) yield return f;
				}
		}

		public static void Restore()
		{
			// The first call only records, since the fields still hold their starting values.
			if (snapshot == null)
			{
				snapshot = new List<KeyValuePair<FieldInfo, object>>();
				foreach (FieldInfo f in Fields())
					snapshot.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
				return;
			}
			foreach (var s in snapshot)
			{
				// Copying again keeps the snapshot itself untouched by the session; readonly
				// fields keep their object and get its contents refilled instead.
				if (!s.Key.IsInitOnly) s.Key.SetValue(null, Copy(s.Value));
				else Refill(s.Key.GetValue(null), s.Value);
			}
		}

		/// <summary>
		/// Shallow: arrays are cloned, dictionaries and generic lists rebuilt as the same type, but
		/// their elements are shared.
		/// </summary>
		static object Copy(object value)
		{
			if (value is Array a) return a.Clone();
			if (value is IDictionary d)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in d) copy[e.Key] = e.Value;
				return copy;
			}
			if (value is IList l && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in l) copy.Add(o);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Only dictionaries and non-array lists are refilled; anything else is left as it is.
		/// </summary>
		static void Refill(object current, object initial)
		{
			if (current is IDictionary d && initial is IDictionary di)
			{
				d.Clear();
				foreach (DictionaryEntry e in di) d[e.Key] = e.Value;
			}
			else if (current is IList l && initial is IList li && !(current is Array))
			{
				l.Clear();
				foreach (object o in li) l.Add(o);
			}
		}
	}
}
