// Stand-in for the Unity engine's player loop: the object registry, the MonoBehaviour lifecycle
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), Invoke
// and coroutines on scaled time, end-of-frame destroys and scene loading from the host's build list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// What the host drives: it registers scenes, loads the first one and steps frames.
	/// </summary>
	public static class Player
	{
		public class Scene
		{
			public int index;
			public string name;
			public Action build;
		}

		internal class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> behaviours = new List<Component>();
		static readonly List<Component> pendingStarts = new List<Component>();
		static readonly List<Component> deferred = new List<Component>();
		static int deferDepth;
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Scene, bool>> loadRequests = new List<KeyValuePair<Scene, bool>>();
		static readonly Dictionary<string, Scene> scenesByName = new Dictionary<string, Scene>();
		static readonly Dictionary<int, Scene> scenesByIndex = new Dictionary<int, Scene>();
		static GameObject prefabRoot;
		static bool firstLoadDone;

		internal static int currentSceneId;
		internal static int loadedIndex = -1;
		internal static string loadedName = "";
		internal static bool loading;
		internal static int buildListCount;

		/// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;
		/// <summary>Exceptions thrown by scripts and logged, as the engine logs and goes on.</summary>
		public static int exceptionCount;
		/// <summary>Whether the last frame's IMGUI consumed the pending click.</summary>
		public static bool lastClickConsumed;
		/// <summary>Whether the last frame ended with a scene loaded.</summary>
		public static bool loadedInLastFrame;

		/// <summary>Registers a scene; an index of -1 keeps it out of the build list.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			Scene s = new Scene { index = index, name = name, build = build };
			scenesByName[name] = s;
			if (index >= 0)
			{
				scenesByIndex[index] = s;
				buildListCount = Math.Max(buildListCount, index + 1);
			}
		}

		/// <summary>Another name that loads the same scene.</summary>
		public static void RegisterAlias(string alias, string name) { scenesByName[alias] = scenesByName[name]; }

		public static IEnumerable<Scene> Scenes() { return scenesByName.Values; }

		internal static Scene SceneByIndex(int index)
		{
			Scene s;
			if (!scenesByIndex.TryGetValue(index, out s)) Debug.LogError("Level at index " + index + " couldn't be loaded: it is not in the build list");
			return s;
		}

		internal static Scene SceneByName(string name)
		{
			Scene s;
			if (name == null || !scenesByName.TryGetValue(name, out s))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the build list");
				return null;
			}
			return s;
		}

		internal static void RequestLoad(Scene scene, bool additive)
		{
			if (scene == null) return;
			// A later LoadLevel in the same frame replaces an earlier one, as in Unity.
			if (!additive) loadRequests.RemoveAll(r => !r.Value);
			loadRequests.Add(new KeyValuePair<Scene, bool>(scene, additive));
		}

		/// <summary>Loads a scene at once (the host's start and its load command).</summary>
		public static void LoadScene(string nameOrIndex)
		{
			int index;
			Scene s = int.TryParse(nameOrIndex, out index) ? SceneByIndex(index) : SceneByName(nameOrIndex);
			if (s != null) LoadNow(s, false);
		}

		/// <summary>A prefab: an object under an inactive root that survives scene loads.</summary>
		public static GameObject NewPrefab(string name)
		{
			if (prefabRoot == null)
			{
				prefabRoot = new GameObject("Prefabs");
				prefabRoot.isPrefabRoot = true;
				prefabRoot.persistent = true;
			}
			GameObject go = new GameObject(name);
			go.transform.SetParent(prefabRoot.transform, false);
			return go;
		}

		/// <summary>Every live game object in creation order, prefabs included.</summary>
		public static GameObject[] AllObjects() { return Live(); }

		internal static GameObject[] Live()
		{
			objects.RemoveAll(o => o.destroyed);
			return objects.ToArray();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Forgets every object, scene and timer: a fresh start of the player.</summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			pendingStarts.Clear();
			deferred.Clear();
			deferDepth = 0;
			pendingDestroys.Clear();
			delayedDestroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			loadRequests.Clear();
			scenesByName.Clear();
			scenesByIndex.Clear();
			prefabRoot = null;
			firstLoadDone = false;
			loadedIndex = -1;
			loadedName = "";
			loading = false;
			buildListCount = 0;
			quitRequested = false;
			exceptionCount = 0;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
		}

		// ---- lifecycle ----

		internal static void Created(Component c)
		{
			if (deferDepth > 0) { deferred.Add(c); return; }
			if (c.owner.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (!(c is MonoBehaviour)) return;
			behaviours.Add(c);
			pendingStarts.Add(c);
			Call(c, "Awake");
			if (!c.destroyed && ((Behaviour)c).enabled && c.owner.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void Defer() { deferDepth++; }

		internal static void Flush()
		{
			if (--deferDepth > 0) return;
			Component[] list = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in list)
				if (!c.destroyed && c.owner.activeInHierarchy) Awaken(c);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			List<Component> affected = new List<Component>();
			CollectActive(go, affected);
			foreach (Component c in affected)
			{
				if (c.destroyed) continue;
				if (nowActive)
				{
					if (!c.awoken)
					{
						if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); }
						else Awaken(c);
					}
					else if (c is Behaviour b && b.enabled && c is MonoBehaviour) Call(c, "OnEnable");
				}
				else
				{
					if (c.awoken && c is Behaviour b && b.enabled && c is MonoBehaviour) Call(c, "OnDisable");
					if (c is MonoBehaviour m) StopCoroutines(r => r.owner == m);
				}
			}
		}

		static void CollectActive(GameObject go, List<Component> list)
		{
			// Called after the change: for activation, walk what is now active; for deactivation,
			// walk what was active (children whose own flag is on).
			foreach (Component c in go.components) list.Add(c);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf) CollectActive(child.gameObject, list);
		}

		internal static void Call(Component c, string method, object arg = null)
		{
			MethodInfo m = Messages.Find(c.GetType(), method, arg == null ? 0 : 1);
			if (m == null) return;
			Invoke(c, m, arg == null ? null : new object[] { arg });
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				exceptionCount++;
				Debug.LogException(e.InnerException ?? e);
			}
		}

		static void RunPendingStarts()
		{
			for (int guard = 0; guard < 10 && pendingStarts.Count > 0; guard++)
			{
				Component[] list = pendingStarts.ToArray();
				pendingStarts.Clear();
				List<Component> waiting = new List<Component>();
				foreach (Component c in list)
				{
					if (c.destroyed || c.destroyPending || c.owner.destroyPending) continue;
					if (!((Behaviour)c).isActiveAndEnabled) { waiting.Add(c); continue; }
					c.started = true;
					Call(c, "Start");
				}
				if (waiting.Count == list.Length) { pendingStarts.AddRange(waiting); break; }
				pendingStarts.AddRange(waiting);
			}
		}

		static void CallAll(string method, bool needStarted)
		{
			behaviours.RemoveAll(b => b.destroyed);
			foreach (Component c in behaviours.ToArray())
			{
				if (c.destroyed || c.destroyPending || c.owner.destroyPending || (needStarted && !c.started)) continue;
				if (!((Behaviour)c).isActiveAndEnabled) continue;
				Call(c, method);
			}
		}

		// ---- the frame ----

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			float scaled = dt * Time.timeScale;
			float frameTime = Time.time + scaled;

			Input.BeginFrame();
			RunPendingStarts();

			// Unlike Unity, this stub applies no Time.maximumDeltaTime cap. A long dt runs every
			// fixed step that falls due, and Update still gets the whole scaled dt as deltaTime.
			while (Time.timeScale > 0f && Time.fixedTime + Time.fixedDeltaTime <= frameTime + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.time = Time.fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate", true);
				Physics.StepTriggers();
			}

			Time.time = frameTime;
			Time.deltaTime = scaled;
			Input.SendMouseEvents();
			RunPendingStarts();
			CallAll("Update", true);
			RunInvokes();
			RunCoroutines();
			CallAll("LateUpdate", true);

			GUI.BeginFrame();
			CallAll("OnGUI", true);
			lastClickConsumed = GUI.EndFrame();

			RunDestroys();
			loadedInLastFrame = loadRequests.Count > 0;
			RunLoads();
			Input.EndFrame();
		}

		// ---- invokes and coroutines ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			InvokeEntry[] due = invokes.FindAll(i => i.due <= Time.time + 1e-5f).ToArray();
			Array.Sort(due, (a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry i in due)
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.due += i.repeat;
				else invokes.Remove(i);
				MethodInfo m = Messages.Find(i.owner.GetType(), i.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Invoke(i.owner, m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
			coroutines.Add(c);
			StepCoroutine(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.FindAll(which)) c.done = true;
			coroutines.RemoveAll(which);
		}

		static readonly ConditionalWeakTable<Coroutine, object> steppedThisFrame = new ConditionalWeakTable<Coroutine, object>();

		static void StepCoroutine(Coroutine c)
		{
			steppedThisFrame.AddOrUpdate(c, Time.frameCount);
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				exceptionCount++;
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object current = c.routine.Current;
			c.resumeAt = 0f;
			c.waitingFor = null;
			// Only WaitForSeconds, a Coroutine and a nested IEnumerator get special handling here.
			// Any other yielded value, including WaitForFixedUpdate and WaitForEndOfFrame, resumes
			// at the next frame's pass after Update. Unity resumes those after the next
			// FixedUpdate or at the end of the frame.
			if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			else if (current is Coroutine other) c.waitingFor = other;
			else if (current is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested, null);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				object frame;
				if (steppedThisFrame.TryGetValue(c, out frame) && (int)frame == Time.frameCount) continue;
				if (c.waitingFor != null && !c.waitingFor.done) continue;
				if (c.resumeAt > Time.time) continue;
				StepCoroutine(c);
			}
		}

		// ---- destroys ----

		internal static void DestroyLater(Object obj, float t)
		{
			delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var d in delayedDestroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				delayedDestroys.Remove(d);
				Object.Destroy(d.Key);
			}
			for (int guard = 0; guard < 10 && pendingDestroys.Count > 0; guard++)
			{
				Object[] list = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go, go.activeInHierarchy);
			else if (obj is Component c)
			{
				// Destroying a Transform destroys its whole GameObject in this stub. Unity refuses
				// to destroy a Transform component and logs an error instead.
				if (c is Transform) { DestroyGameObject(c.owner, c.owner.activeInHierarchy); return; }
				DestroyComponent(c, c.owner.activeInHierarchy);
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go, bool wasActive)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyGameObject(child.gameObject, wasActive && child.gameObject.activeSelf);
			foreach (Component c in go.components.ToArray())
				if (!(c is Transform)) DestroyComponent(c, wasActive);
			go.transform.destroyed = true;
			go.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			go.transform.parentTransform = null;
		}

		static void DestroyComponent(Component c, bool wasActive)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour m)
			{
				if (c.awoken && wasActive && m.enabled) Call(c, "OnDisable");
				if (c.awoken) Call(c, "OnDestroy");
				invokes.RemoveAll(i => i.owner == m);
				StopCoroutines(r => r.owner == m);
			}
			c.destroyed = true;
		}

		// ---- scene loading ----

		static void RunLoads()
		{
			while (loadRequests.Count > 0)
			{
				var r = loadRequests[0];
				loadRequests.RemoveAt(0);
				LoadNow(r.Key, r.Value);
			}
		}

		static void LoadNow(Scene scene, bool additive)
		{
			if (!additive)
			{
				loading = true;
				foreach (GameObject go in Live())
				{
					if (go.destroyed || go.transform.parentTransform != null) continue;
					if (go.persistent) continue;
					DestroyGameObject(go, go.activeInHierarchy);
				}
				pendingDestroys.RemoveAll(o => o.destroyed);
				Physics.Reset();
				loadedIndex = scene.index;
				loadedName = scene.name;
			}
			currentSceneId++;
			loading = true;
			Defer();
			try
			{
				if (scene.build == null) Debug.Log("Scene '" + scene.name + "' has no objects yet: it loads empty.");
				else scene.build();
			}
			finally
			{
				loading = false;
			}
			Flush();
			Debug.Log((additive ? "Added scene " : "Loaded scene ") + (scene.index >= 0 ? scene.index + ": " : "") + scene.name);
			if (!additive && firstLoadDone)
			{
				behaviours.RemoveAll(b => b.destroyed);
				foreach (Component c in behaviours.ToArray())
					if (!c.destroyed && c.owner.activeInHierarchy) Call(c, "OnLevelWasLoaded", scene.index);
			}
			firstLoadDone = true;
		}
	}

	/// <summary>Finds and calls script methods by name, as SendMessage, Invoke and the lifecycle do.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		public static MethodInfo Find(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == paramCount || (paramCount == 0 && n == 1 && m.GetParameters()[0].IsOptional)) { found = m; break; }
				}
				if (found != null) break;
			}
			if (found == null && paramCount == 1) found = Find(type, name, 0);
			cache[key] = found;
			return found;
		}

		public static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Find(c.GetType(), name, value == null ? 0 : 1);
				if (m == null) continue;
				received = true;
				object[] args = null;
				int n = m.GetParameters().Length;
				if (n == 1) args = new object[] { value ?? (m.GetParameters()[0].IsOptional ? m.GetParameters()[0].DefaultValue : null) };
				Player.Invoke(c, m, args);
			}
			return received;
		}
	}
}
