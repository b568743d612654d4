// Stand-in for the Unity engine's input: the mouse, keys and touches the host sets each frame,
// with down and up edges per frame, and OnMouseDown/OnMouseUp sent to the collider under the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftControl = 306, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 mouse;
		static readonly bool[] buttons = new bool[3];
		static readonly bool[] lastButtons = new bool[3];
		static readonly bool[] buttonDown = new bool[3];
		static readonly bool[] buttonUp = new bool[3];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static GameObject mouseDownTarget;

		public static bool mousePresent = true;
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// No method here adds to the touch list, and Reset only clears it. So touchCount is always
		/// 0 and GetTouch always throws, unlike Unity, which reports the touches on a touch screen.
		/// </summary>
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// ---- set by the host ----

		public static void SetMousePosition(float x, float y) { mouse = new Vector3(x, y, 0f); }
		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
		/// <summary>Holds the key down for the next frame only.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		// ---- read by scripts ----

		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }

		public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key) || MouseKey(key, buttonDown); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

		static bool MouseKey(KeyCode key, bool[] state)
		{
			return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && state[key - KeyCode.Mouse0];
		}

		static KeyCode KeyFromName(string name)
		{
			KeyCode key;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			// Names are parsed as KeyCode member names, so Unity's spaced names such as "left
			// ctrl" or "mouse 0" throw here, while Unity accepts them.
			if (Enum.TryParse(name, true, out key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetButton(string name) { return Button(name, buttons, k => keysThisFrame.Contains(k)); }
		public static bool GetButtonDown(string name) { return Button(name, buttonDown, k => keysThisFrame.Contains(k)); }

		static bool Button(string name, bool[] mouseState, Func<KeyCode, bool> key)
		{
			switch (name)
			{
				case "Fire1": return mouseState[0] || key(KeyCode.LeftControl);
				case "Fire2": return mouseState[1] || key(KeyCode.LeftAlt);
				case "Fire3": return mouseState[2];
				default: throw new ArgumentException("Input Button " + name + " is not setup.");
			}
		}

		// ---- the player loop ----

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				buttonDown[i] = buttons[i] && !lastButtons[i];
				buttonUp[i] = !buttons[i] && lastButtons[i];
			}
			keysThisFrame.Clear();
			keysThisFrame.UnionWith(pressed);
			pressed.Clear();
		}

		/// <summary>
		/// Only OnMouseDown and OnMouseUp are sent here; Unity also sends OnMouseEnter,
		/// OnMouseOver, OnMouseExit, OnMouseDrag and OnMouseUpAsButton.
		/// </summary>
		internal static void SendMouseEvents()
		{
			if (buttonDown[0])
			{
				mouseDownTarget = null;
				Camera cam = Camera.main;
				RaycastHit hit;
				if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mouse), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers))
				{
					mouseDownTarget = hit.collider.gameObject;
					mouseDownTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (buttonUp[0] && mouseDownTarget != null)
			{
				GameObject target = mouseDownTarget;
				mouseDownTarget = null;
				target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void EndFrame()
		{
			Array.Copy(buttons, lastButtons, 3);
			keysThisFrame.Clear();
		}

		internal static void Reset()
		{
			mouse = Vector3.zero;
			Array.Clear(buttons, 0, 3);
			Array.Clear(lastButtons, 0, 3);
			Array.Clear(buttonDown, 0, 3);
			Array.Clear(buttonUp, 0, 3);
			pressed.Clear();
			keysThisFrame.Clear();
			touches.Clear();
			mouseDownTarget = null;
		}
	}
}
