// Stands in for the immediate-mode GUI of the Unity engine (GUI, GUILayout, GUIStyle, GUISkin,
// Gizmos). Nothing is drawn: every label, box, button and slider a frame's OnGUI calls draw is
// recorded in GUI.drawn for the host's screen dump, and a click the host left pending makes the
// button it names (by text or texture name) or hits (by point) return true once.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	// One control drawn this frame: its kind ("label", "box", "button", "slider", "texture"), its
	// text (rich-text tags stripped; a texture control's texture name; "" for none) and its rect in
	// screen pixels, y from the top, with the enclosing groups and areas applied.
	public sealed class GUIRecord
	{
		public readonly string kind;
		public readonly string text;
		public readonly Rect rect;

		public GUIRecord(string kind, string text, Rect rect)
		{
			this.kind = kind;
			this.text = text;
			this.rect = rect;
		}

		public override string ToString()
		{
			return kind + " \"" + text + "\" (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ")";
		}
	}

	public static class GUI
	{
		// Host-facing: what the last frame's OnGUI calls drew, in drawing order.
		public static readonly List<GUIRecord> drawn = new List<GUIRecord>();

		// Host-facing: a click waiting for the button that names it (text or texture name)...
		public static string pendingClick;

		// ...or for the button whose rect holds this point (GUI coordinates, y from the top).
		public static Vector2? pendingClickPoint;

		static GUISkin s_Skin;
		static GUISkin s_DefaultSkin;
		static bool s_ClickConsumed;
		static readonly List<Vector2> s_Offsets = new List<Vector2>();

		static readonly Regex s_RichTag = new Regex(@"</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		static readonly Regex s_Whitespace = new Regex(@"\s+", RegexOptions.CultureInvariant);

		// Setting null goes back to the default skin, as in the engine.
		public static GUISkin skin
		{
			get
			{
				if (s_Skin != null)
					return s_Skin;
				if (s_DefaultSkin == null)
					s_DefaultSkin = new GUISkin { name = "GameSkin" };
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}

		public static int depth { get; set; }

		public static Color color { get; set; } = Color.white;

		public static Color backgroundColor { get; set; } = Color.white;

		// The engine calls this before the frame's OnGUI calls.
		public static void BeginFrame()
		{
			drawn.Clear();
			s_Offsets.Clear();
			GUILayout.ResetLayout();
			s_Skin = null;
			color = Color.white;
			backgroundColor = Color.white;
			s_ClickConsumed = false;
		}

		// The engine calls this after the frame's OnGUI calls: answers whether a button took the
		// pending click, then drops whatever click is left.
		public static bool EndFrame()
		{
			bool consumed = s_ClickConsumed;
			s_ClickConsumed = false;
			pendingClick = null;
			pendingClickPoint = null;
			s_Offsets.Clear();
			GUILayout.ResetLayout();
			return consumed;
		}

		public static void Label(Rect position, string text)
		{
			Record("label", StripRichText(text), position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", StripRichText(text), position);
		}

		public static void Label(Rect position, Texture image)
		{
			Record("label", TextureName(image), position);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			Record("label", TextureName(image), position);
		}

		public static void Box(Rect position, string text)
		{
			Record("box", StripRichText(text), position);
		}

		public static bool Button(Rect position, string text)
		{
			return DoButton(position, StripRichText(text));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return DoButton(position, StripRichText(text));
		}

		public static bool Button(Rect position, Texture image)
		{
			return DoButton(position, TextureName(image));
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return DoButton(position, TextureName(image));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", TextureName(image), position);
		}

		// A pending click point inside the slider moves the thumb there, as dragging it there
		// does; otherwise the value comes back as it went in.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect screenRect = ToScreen(position);
			if (pendingClickPoint.HasValue && screenRect.Contains(pendingClickPoint.Value))
			{
				value = Mathf.Lerp(leftValue, rightValue, (pendingClickPoint.Value.x - screenRect.x) / screenRect.width);
				pendingClickPoint = null;
				s_ClickConsumed = true;
			}
			Record("slider", value.ToString(System.Globalization.CultureInfo.InvariantCulture), position);
			return value;
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 offset = CurrentOffset();
			s_Offsets.Add(new Vector2(offset.x + position.x, offset.y + position.y));
		}

		public static void EndGroup()
		{
			if (s_Offsets.Count > 0)
				s_Offsets.RemoveAt(s_Offsets.Count - 1);
		}

		internal static Vector2 CurrentOffset()
		{
			return s_Offsets.Count > 0 ? s_Offsets[s_Offsets.Count - 1] : new Vector2(0, 0);
		}

		internal static void PushOffset(Vector2 offset)
		{
			s_Offsets.Add(offset);
		}

		internal static void PopOffset()
		{
			EndGroup();
		}

		// Records a button at the given rect (group-relative) and answers whether it takes the
		// pending click.
		internal static bool DoButton(Rect position, string label)
		{
			Rect screenRect = ToScreen(position);
			drawn.Add(new GUIRecord("button", label, screenRect));
			if (!TakesClick(label, screenRect))
				return false;
			pendingClick = null;
			pendingClickPoint = null;
			s_ClickConsumed = true;
			return true;
		}

		static bool TakesClick(string label, Rect screenRect)
		{
			if (pendingClick != null && label.Length > 0)
			{
				if (pendingClick == label || Normalize(pendingClick) == Normalize(label))
					return true;
			}
			if (pendingClickPoint.HasValue)
			{
				Vector2 p = pendingClickPoint.Value;
				if (p.x >= screenRect.x && p.x < screenRect.x + screenRect.width
					&& p.y >= screenRect.y && p.y < screenRect.y + screenRect.height)
					return true;
			}
			return false;
		}

		static void Record(string kind, string text, Rect position)
		{
			drawn.Add(new GUIRecord(kind, text, ToScreen(position)));
		}

		static Rect ToScreen(Rect position)
		{
			Vector2 offset = CurrentOffset();
			return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
		}

		static string TextureName(Texture image)
		{
			return image != null ? (image.name ?? "") : "";
		}

		static string StripRichText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return "";
			return s_RichTag.Replace(text, "");
		}

		// Trims and collapses runs of whitespace and newlines to one space.
		static string Normalize(string text)
		{
			return s_Whitespace.Replace(StripRichText(text).Trim(), " ");
		}
	}

	// Automatic layout: inside an area, each button takes the area's width and a fixed height,
	// stacked top to bottom.
	public static class GUILayout
	{
		const float ButtonHeight = 40f;
		const float Spacing = 4f;

		sealed class Area
		{
			public float width;
			public float cursorY;
		}

		static readonly List<Area> s_Areas = new List<Area>();
		static float s_ScreenCursorY;

		internal static void ResetLayout()
		{
			s_Areas.Clear();
			s_ScreenCursorY = 0f;
		}

		public static void BeginArea(Rect screenRect)
		{
			Vector2 offset = GUI.CurrentOffset();
			GUI.PushOffset(new Vector2(offset.x + screenRect.x, offset.y + screenRect.y));
			s_Areas.Add(new Area { width = screenRect.width, cursorY = 0f });
		}

		public static void EndArea()
		{
			if (s_Areas.Count == 0)
				return;
			s_Areas.RemoveAt(s_Areas.Count - 1);
			GUI.PopOffset();
		}

		public static bool Button(string text)
		{
			Rect rect;
			if (s_Areas.Count > 0)
			{
				Area area = s_Areas[s_Areas.Count - 1];
				rect = new Rect(0f, area.cursorY, area.width, ButtonHeight);
				area.cursorY += ButtonHeight + Spacing;
			}
			else
			{
				rect = new Rect(0f, s_ScreenCursorY, Screen.width, ButtonHeight);
				s_ScreenCursorY += ButtonHeight + Spacing;
			}
			return GUI.Button(rect, text);
		}
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	[Serializable]
	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		static GUIStyle s_None;

		public static GUIStyle none
		{
			get
			{
				if (s_None == null)
					s_None = new GUIStyle();
				return s_None;
			}
		}

		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public RectOffset padding { get; set; } = new RectOffset();
	}

	// A skin is an asset: the host makes one and names it.
	public class GUISkin : Object
	{
		public Font font { get; set; }
		public GUIStyle label { get; set; }
		public GUIStyle button { get; set; }
		public GUIStyle box { get; set; }

		public GUISkin()
		{
			label = new GUIStyle();
			button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
			box = new GUIStyle { alignment = TextAnchor.UpperCenter };
		}
	}

	// Scene-view drawing aids: nothing to draw on here.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
