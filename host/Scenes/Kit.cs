// Helpers the scene builders share: game objects with components, prefabs kept across scenes,
// blank placeholder art, and the uGUI pieces (canvases, buttons, texts, images, sliders).
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Kit
	{
		/// <summary>
		/// Prefabs are kept by name only, so two builders that use the same name get whichever
		/// prefab was made first.
		/// </summary>
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>
		/// Art is keyed by type name plus name, so "Texture2D:Pause" and "Sprite:Pause" are
		/// separate objects.
		/// </summary>
		static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			// SetParent with worldPositionStays false keeps the new object's local transform as it
			// is rather than keeping its world placement.
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static GameObject Obj(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			// The position is local to the parent, or a world position when there is no parent.
			go.transform.localPosition = position;
			return go;
		}

		public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

		/// <summary>A prefab made once per session by build and kept across scene loads.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			GameObject go;
			// A stored prefab that Unity has destroyed compares equal to null and is built again.
			if (prefabs.TryGetValue(name, out go) && go != null) return go;
			go = Player.NewPrefab(name);
			// The build action runs only when the prefab is made, never on later lookups.
			build(go);
			prefabs[name] = go;
			return go;
		}

		static T Art<T>(string name, Func<T> make) where T : Object
		{
			Object o;
			string key = typeof(T).Name + ":" + name;
			if (!art.TryGetValue(key, out o) || o == null)
			{
				o = make();
				// The object takes the requested name, which is what the screen dump prints for
				// textures and sprites.
				o.name = name;
				art[key] = o;
			}
			return (T)o;
		}

		public static Texture2D Texture(string name) { return Art(name, () => new Texture2D(128, 128)); }
		public static Sprite Sprite(string name) { return Art(name, () => new Sprite()); }
		public static Font Font(string name) { return Art(name, () => new Font()); }
		public static GUISkin Skin(string name) { return Art(name, () => new GUISkin()); }
		public static Material Material(string name) { return Art(name, () => new Material(Shader.Find("Sprites/Default"))); }
		public static RuntimeAnimatorController Animations(string name) { return Art(name, () => new RuntimeAnimatorController()); }

		public static AudioClip Clip(string name, float length = 1f)
		{
			// The length only matters the first time a name is used; later calls return the stored
			// clip whatever length they pass.
			return Art(name, () => new AudioClip { length = length });
		}

		public static AudioSource Audio(GameObject go, string clip = null, float length = 1f)
		{
			AudioSource source = go.Add<AudioSource>();
			// With no clip name given, the clip is named after the game object.
			source.clip = Clip(clip ?? go.name, length);
			return source;
		}

		/// <summary>The scene's camera tagged MainCamera, with the FMOD emitter the scripts look up.</summary>
		public static Camera MainCamera(Vector3 position, Vector3 euler, float size)
		{
			GameObject go = Obj("Main Camera", position);
			go.transform.eulerAngles = euler;
			// The MainCamera tag is what Camera.main looks for.
			go.tag = "MainCamera";
			Camera cam = go.Add<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = size;
			go.Add<FMOD_StudioEventEmitter>();
			return cam;
		}

		public static Canvas Canvas(string name, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			Canvas canvas = go.Add<Canvas>();
			// Every canvas gets a CanvasGroup, so fading its alpha to 0 hides it from the screen
			// dump.
			go.Add<CanvasGroup>();
			return canvas;
		}

		public static Text Text(Transform parent, string name, string text = "")
		{
			GameObject go = Obj(name, parent);
			Text t = go.Add<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(Transform parent, string name, Sprite sprite = null)
		{
			GameObject go = Obj(name, parent);
			Image image = go.Add<Image>();
			image.sprite = sprite;
			return image;
		}

		/// <summary>A button with an Image, a CanvasGroup and a "Text" child with its label.</summary>
		public static Button Button(Transform parent, string name, string label, Action<Button> onClick)
		{
			GameObject go = Obj(name, parent);
			Image image = go.Add<Image>();
			Button button = go.Add<Button>();
			button.image = image;
			go.Add<CanvasGroup>();
			// A null label adds no Text child, while an empty string adds an empty one that
			// callers can still find with GetComponentInChildren.
			if (label != null) Text(go.transform, "Text", label);
			// The listener passes the clicked button itself to the callback.
			if (onClick != null) button.onClick.AddListener(() => onClick(button));
			return button;
		}

		public static Slider Slider(Transform parent, string name)
		{
			return Obj(name, parent).Add<Slider>();
		}
	}
}
