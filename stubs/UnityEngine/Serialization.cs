// Stand-in for the Unity engine's serializer, as far as scripts can see it: the field values a
// fresh component gets, and Instantiate's copy of a game object with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		static bool IsEngineType(Type t) { return t.Assembly == engine; }

		/// <summary>Fields Unity keeps for a script: public or [SerializeField], not [NonSerialized].</summary>
		public static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (Type t = type; t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (IsSerializable(f.FieldType)) yield return f;
				}
		}

		/// <summary>Every field an engine component keeps, but its [NonSerialized] caches.</summary>
		static IEnumerable<FieldInfo> EngineFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		public static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType) return false;
			if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
			return IsPlainSerializableClass(t);
		}

		static bool IsPlainSerializableClass(Type t)
		{
			if (t.IsAbstract || typeof(Object).IsAssignableFrom(t) || t == typeof(string)) return false;
			if (IsEngineType(t)) return t.GetConstructor(Type.EmptyTypes) != null;
			return t.IsSerializable;
		}

		public static object New(Type t)
		{
			if (t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
			foreach (ConstructorInfo c in t.GetConstructors())
			{
				ParameterInfo[] ps = c.GetParameters();
				if (Array.TrueForAll(ps, p => p.IsOptional))
					return c.Invoke(Array.ConvertAll(ps, p => p.DefaultValue));
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>A fresh script's fields as the serializer leaves them.</summary>
		public static void ApplyDefaults(Component c)
		{
			if (IsEngineType(c.GetType())) return;
			Fill(c, c.GetType(), 0);
		}

		static void Fill(object target, Type type, int depth)
		{
			// Filling stops at a shallower depth than in Unity: an object created for a field at
			// depth seven keeps its own fields null, while Unity's serializer goes down ten levels
			// before it stops.
			if (depth > 6) return;
			foreach (FieldInfo f in ScriptFields(type))
			{
				Type ft = f.FieldType;
				if (f.GetValue(target) != null) continue;
				if (ft == typeof(string)) f.SetValue(target, "");
				else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
				else if (!ft.IsValueType && IsPlainSerializableClass(ft))
				{
					object value = New(ft);
					f.SetValue(target, value);
					if (!IsEngineType(ft)) Fill(value, ft, depth + 1);
				}
			}
		}

		// ---- Instantiate ----

		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// An object that is neither a game object nor a component is copied with
				// MemberwiseClone, so its lists, arrays and nested objects stay shared with the
				// original; Unity copies such an asset's serialized fields, so the copy gets its
				// own.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.instanceId = Object.NewId();
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Player.Defer();
			GameObject root;
			try
			{
				root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
				{
					if (!(pair.Key is Component from)) continue;
					Component to = (Component)pair.Value;
					if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
					IEnumerable<FieldInfo> fields = IsEngineType(from.GetType()) ? EngineFields(from.GetType()) : ScriptFields(from.GetType());
					foreach (FieldInfo f in fields)
						f.SetValue(to, CopyValue(f.GetValue(from), map, IsEngineType(f.DeclaringType)));
				}
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
			}
			finally
			{
				Player.Flush();
			}
			if (original is Component oc) return (Object)map[oc];
			return root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = go.AddComponentInternal(c.GetType());
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			foreach (Component c in go.components)
				if (!(c is Transform)) Player.Created(c);
			return go;
		}

		static object CopyValue(object value, Dictionary<object, object> map, bool engineOwned)
		{
			if (value == null) return null;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || value is Delegate) return value;
			if (value is Object o)
			{
				object mapped;
				if (map.TryGetValue(o, out mapped)) return mapped;
				if (!engineOwned || o is Component || o is GameObject) return o;
			}
			else if (t.IsValueType) return value;
			object already;
			if (map.TryGetValue(value, out already)) return already;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, engineOwned), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				map[value] = copy;
				foreach (object item in list) copy.Add(CopyValue(item, map, engineOwned));
				return copy;
			}
			if (value is IDictionary dict)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				map[value] = copy;
				foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, engineOwned);
				return copy;
			}
			if (value is Object asset)
			{
				// An engine component's own asset copy (a renderer's material instance) stays shared,
				// as the asset itself would be.
				return asset;
			}
			if (!IsEngineType(t) && !t.IsSerializable) return value;
			object clone = RuntimeHelpers.GetUninitializedObject(t);
			map[value] = clone;
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(clone, CopyValue(f.GetValue(value), map, engineOwned || IsEngineType(bt)));
			return clone;
		}
	}
}
