// One run of the game: the engine's setup, the player loop at a fixed frame time and the
// commands of the host's script (see README.md). Tests start a session as the program does; a new
// session starts from the state a new process has.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Session
	{
		public const float FrameTime = 0.02f;

		/// <summary>Everything the session printed.</summary>
		public static readonly StringBuilder Log = new StringBuilder();
		/// <summary>Where printed lines also go (the console for the program, nothing for tests).</summary>
		public static Action<string> Echo = Console.WriteLine;

		public static void Start(string scene = "0")
		{
			StaticState.Restore();
			Player.Reset();
			PlayerPrefs.Reload();
			GUI.drawn.Clear();
			Log.Clear();
			Debug.output = Print;
			Settings.Apply();
			BuildList.Register();
			if (scene != "0" && scene != BuildList.Names[0])
			{
				Player.RegisterScene(-1, "Preload", () => Persistent.Build());
				Player.LoadScene("Preload");
				Frame();
			}
			Player.LoadScene(scene);
			Frame();
		}

		public static void Stop()
		{
			PlayerPrefs.Save();
		}

		static void Print(string line)
		{
			Log.AppendLine(line);
			if (Echo != null) Echo(line);
		}

		public static void Frame()
		{
			Player.Step(FrameTime);
		}

		public static void Wait(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames && !Player.quitRequested; i++) Frame();
		}

		/// <summary>Runs one command line and returns what it printed.</summary>
		public static string Run(string line)
		{
			int start = Log.Length;
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return "";
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (parts[0])
				{
					case "wait": Wait(Num(args[0])); break;
					case "click": Click(arg); break;
					case "gui": GuiClick(arg); break;
					case "tap": Tap(Num(args[0]), Num(args[1])); break;
					case "down": Pointer(Num(args[0]), Num(args[1]), true); break;
					case "move": Pointer(Num(args[0]), Num(args[1]), true); break;
					case "up": Pointer(Num(args[0]), Num(args[1]), false); break;
					case "tapworld": TapWorld(Num(args[0]), Num(args[1])); break;
					case "key": Key(arg); break;
					case "slider": SetSlider(arg.Substring(0, Math.Max(0, arg.LastIndexOf(' '))).TrimEnd(), Num(args[args.Length - 1])); break;
					case "pref": SetPref(arg); break;
					case "load": Player.LoadScene(arg); Frame(); break;
					case "screen": Print(Dump.Screen()); break;
					case "prefs": Print(Dump.Prefs()); break;
					case "state": Print(Dump.State()); break;
					default: Print("unknown command: " + line); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Print("bad command: " + line);
			}
			// A scene loaded in the command's last frame gets its first frame before further input.
			while (Player.loadedInLastFrame && !Player.quitRequested) Frame();
			return Log.ToString(start, Log.Length - start);
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Presses a uGUI Button by object name; an IPointerDownHandler gets OnPointerDown.</summary>
		public static void Click(string name)
		{
			GameObject target = null;
			foreach (GameObject go in Player.AllObjects())
				if (go.name == name && go.activeInHierarchy && (go.GetComponent<Button>() != null || go.GetComponent<IPointerDownHandler>() != null))
				{ target = go; break; }
			if (target == null) { Print("no button " + name); Frame(); return; }
			if (!Reachable(target.transform)) { Print("button " + name + " does not take clicks"); Frame(); return; }

			foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
				AsEventSystem(() => handler.OnPointerDown(new PointerEventData(null)));
			Button button = target.GetComponent<Button>();
			if (button != null)
			{
				if (Clickable(button)) AsEventSystem(button.onClick.Invoke);
				else Print("button " + name + " does not take clicks");
			}
			Frame();
		}

		/// <summary>A handler's exception is logged and the game goes on, as Unity's event system does.</summary>
		static void AsEventSystem(Action handler)
		{
			try
			{
				handler();
			}
			catch (Exception e)
			{
				Player.exceptionCount++;
				Debug.LogException(e);
			}
		}

		/// <summary>Whether a uGUI button takes clicks: enabled, interactable, its canvases on.</summary>
		public static bool Clickable(Button button)
		{
			return button.isActiveAndEnabled && button.interactable && Reachable(button.transform);
		}

		/// <summary>Its canvases on and letting clicks through.</summary>
		static bool Reachable(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null && !canvas.enabled) return false;
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
			}
			return true;
		}

		static void GuiClick(string label)
		{
			GUI.pendingClick = label;
			Frame();
			if (!Player.lastClickConsumed) Print("no IMGUI button " + label);
		}

		static void Pointer(float x, float y, bool down)
		{
			Input.SetMousePosition(x, y);
			Input.SetMouseButton(0, down);
			Frame();
		}

		public static void Tap(float x, float y)
		{
			Pointer(x, y, true);
			GUI.pendingClickPoint = new Vector2(x, Screen.height - y);
			Pointer(x, y, false);
		}

		static void TapWorld(float x, float z)
		{
			Camera cam = Camera.main;
			if (cam == null) { Print("no main camera"); return; }
			Vector3 p = cam.WorldToScreenPoint(new Vector3(x, 0f, z));
			Tap(p.x, p.y);
		}

		static void Key(string name)
		{
			KeyCode key;
			if (name.Length == 1 && char.IsDigit(name[0])) key = KeyCode.Alpha0 + (name[0] - '0');
			else if (!Enum.TryParse(name, true, out key)) { Print("unknown key " + name); return; }
			Input.PressKey(key);
			Frame();
		}

		static void SetSlider(string name, float value)
		{
			GameObject go = GameObject.Find(name);
			Slider slider = go == null ? null : go.GetComponent<Slider>();
			if (slider == null) { Print("no slider " + name); return; }
			slider.value = value;
			Frame();
		}

		/// <summary>pref KEY VALUE; a key with spaces is quoted, and a quoted value is set as a string.</summary>
		static void SetPref(string arg)
		{
			int split = arg.StartsWith("\"") ? arg.IndexOf('"', 1) + 1 : arg.IndexOf(' ');
			if (split <= 0) split = arg.Length;
			string key = arg.Substring(0, split).Trim('"'), value = arg.Substring(split).Trim();
			if (key.Length == 0) throw new FormatException();
			int i;
			float f;
			if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\"")) PlayerPrefs.SetString(key, value.Substring(1, value.Length - 2));
			else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
			else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
	}
}
