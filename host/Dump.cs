// The host's text dumps: the screen (IMGUI controls of the last frame, uGUI buttons, texts and
// images, text meshes, pictures with their screen point), the player prefs, and the state of a night.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Dump
	{
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder("--- screen: " + Application.loadedLevelName + " ---\n");
			// Skips texture records and labels with empty text, so only controls that carry words
			// are listed.
			foreach (GUIRecord r in GUI.drawn)
				if (r.kind != "texture" && !(r.kind == "label" && r.text.Length == 0))
					sb.Append("[" + r.kind + "] " + Flat(r.text) + "\n");
			foreach (GameObject go in Player.AllObjects())
			{
				// An object that is inactive, or under a disabled canvas or a canvas group with
				// alpha 0 or less, adds no lines at all, whatever components it has.
				if (!go.activeInHierarchy || !Shown(go.transform)) continue;
				Button button = go.GetComponent<Button>();
				if (button != null)
				{
					// The label is the first Text found on the button or its children, which for
					// buttons made by Kit.Button is the "Text" child; "(off)" is appended when
					// Session.Clickable says the button cannot be clicked.
					Text label = go.GetComponentInChildren<Text>();
					sb.Append("[ui button] " + go.name + (label != null && label.enabled ? ": " + Flat(label.text) : "") + (Session.Clickable(button) ? "" : " (off)") + "\n");
				}
				Text text = go.GetComponent<Text>();
				// A Text whose direct parent has a Button is skipped, because the button's line
				// already prints it as the label.
				if (text != null && text.enabled && text.text.Length > 0 && go.transform.parent?.GetComponent<Button>() == null)
					sb.Append("[ui text] " + go.name + ": " + Flat(text.text) + "\n");
				TextMesh mesh = go.GetComponent<TextMesh>();
				// Text meshes with empty text, or placed behind the camera they sit under, are
				// left out.
				if (mesh != null && mesh.text.Length > 0 && !Behind(go.transform))
					sb.Append("[text mesh] " + go.name + ": " + Flat(mesh.text) + " (y " + go.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ")\n");
				GUITexture picture = go.GetComponent<GUITexture>();
				if (picture != null && picture.enabled)
					sb.Append("[gui texture] " + go.name + ": " + (picture.texture != null ? picture.texture.name : "") + " " + picture.color + "\n");
				GUIText guiText = go.GetComponent<GUIText>();
				if (guiText != null && guiText.enabled && guiText.text.Length > 0)
					sb.Append("[gui text] " + go.name + ": " + Flat(guiText.text) + "\n");
				Image image = go.GetComponent<Image>();
				if (image != null && image.enabled && image.sprite != null && image.color.a > 0f)
					sb.Append("[image] " + go.name + ": " + image.sprite.name + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "\n");
				Renderer renderer = go.GetComponent<Renderer>();
				// Any enabled renderer whose shared material has a main texture counts as a
				// picture here, besides the uGUI Image above.
				Texture texture = renderer != null && renderer.enabled && renderer.sharedMaterial != null ? renderer.sharedMaterial.mainTexture : null;
				// A picture under a camera (the UI Camera's buttons) is seen through that camera.
				Camera cam = Camera.main;
				for (Transform t = go.transform.parent; t != null; t = t.parent)
					if (t.GetComponent<Camera>() != null) { cam = t.GetComponent<Camera>(); break; }
				if (texture != null && cam != null)
				{
					// The world position becomes a screen point in pixels, rounded to whole
					// numbers for the line; the depth is not printed.
					Vector3 p = cam.WorldToScreenPoint(go.transform.position);
					Color tint = renderer.sharedMaterial.color;
					// The tint is printed only when the material colour differs from white.
					sb.Append("[image] " + go.name + ": " + texture.name + " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")" + (tint != Color.white ? " tint " + tint : "") + "\n");
				}
			}
			// TrimEnd drops the newline after the last entry, so the dump ends on its last line.
			return sb.ToString().TrimEnd();
		}

		/// <summary>Not hidden by a disabled canvas or a transparent canvas group above it.</summary>
		static bool Shown(Transform t)
		{
			// The walk starts at the object itself, so a Canvas or CanvasGroup on the object hides
			// it just as one on any ancestor does.
			for (; t != null; t = t.parent)
			{
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null && !canvas.enabled) return false;
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.alpha <= 0f) return false;
			}
			return true;
		}

		/// <summary>Behind the camera it sits under (moved out of the UI Camera's view).</summary>
		static bool Behind(Transform t)
		{
			// Only the nearest ancestor with a Camera is tested, and a negative screen depth means
			// the point lies behind that camera; with no camera above, the object counts as in
			// front.
			for (Transform p = t.parent; p != null; p = p.parent)
				if (p.GetComponent<Camera>() != null) return p.GetComponent<Camera>().WorldToScreenPoint(t.position).z < 0f;
			return false;
		}

		/// <summary>
		/// Null reads as empty, and each newline becomes " / " so an entry stays on one line:
		/// "Night\n1" prints as "Night / 1".
		/// </summary>
		static string Flat(string s) { return s == null ? "" : s.Replace("\n", " / "); }

		public static string Prefs()
		{
			StringBuilder sb = new StringBuilder("--- prefs ---\n");
			foreach (KeyValuePair<string, object> p in PlayerPrefs.All())
				sb.Append(p.Key + " = " + (p.Value is float f ? f.ToString(CultureInfo.InvariantCulture) : p.Value) + "\n");
			return sb.ToString().TrimEnd();
		}

		/// <summary>
		/// Uses x and z and drops y, rounding each: a position of (2.6, 0, -1.4) prints as
		/// "(3,-1)".
		/// </summary>
		static string Cell(Vector3 p) { return "(" + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.z) + ")"; }

		public static string State()
		{
			StringBuilder sb = new StringBuilder("--- state ---\n");
			sb.Append("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + "\n");
			foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
				if (source.isPlaying) sb.Append("playing " + source.clip.name + " on " + source.name + " at volume " + source.volume.ToString("0.###", CultureInfo.InvariantCulture) + "\n");
			// The FMOD parameters are read only from an emitter on the main camera; with no main
			// camera or no emitter that part is skipped.
			FMOD_StudioEventEmitter fmod = Camera.main != null ? Camera.main.GetComponent<FMOD_StudioEventEmitter>() : null;
			if (fmod != null)
				foreach (string p in fmod.ParameterNames())
					sb.Append("fmod " + p + " = " + fmod.GetValue(p).ToString(CultureInfo.InvariantCulture) + "\n");
			// Without a NightManager instance the dump ends after scene, time, audio and FMOD,
			// because everything below reads a running night.
			if (NightManager.instance == null) return sb.ToString().TrimEnd();

			Night night = NightManager.instance.night;
			sb.Append("caps " + CapManager.caps);
			if (AnxietyCounter.instance != null) sb.Append(", anxiety " + AnxietyCounter.instance.anxiety + "/" + AnxietyCounter.maxAnxiety);
			// The wave index is printed 1-based: a currentWaveIndex of 0 in a night of 5 waves
			// prints "wave 1/5".
			sb.Append(", wave " + (night.currentWaveIndex + 1) + "/" + night.waves.Length);
			if (MonsterCounter.instance != null) sb.Append(", counted " + MonsterCounter.instance.deadMonsters + " (total " + MonsterCounter.instance.totalCount + ")");
			sb.Append(NightManager.instance.nightOver ? ", night over" : "");
			sb.Append("\n");
			GameObject casey = GameObject.Find("Casey");
			PathScroll[] lines = Object.FindObjectsOfType<PathScroll>();
			// Counts the PathScroll objects whose LineRenderer is enabled against all PathScroll
			// objects found.
			sb.Append("grid lines shown " + lines.Count(l => l.GetComponent<LineRenderer>().enabled) + "/" + lines.Length);
			if (casey != null) sb.Append(", Casey's animator speed " + casey.GetComponent<Animator>().speed.ToString("0.###", CultureInfo.InvariantCulture));
			sb.Append("\n");
			if (PowerUpInventory.Instance != null)
				sb.Append("power-up slots: " + string.Join(", ", PowerUpInventory.Instance.slots.Select(p => p == null ? "none" : p.GetType().Name)) + "\n");
			foreach (MonsterBase m in Object.FindObjectsOfType<MonsterBase>())
			{
				MonsterMovement move = m.GetComponent<MonsterMovement>();
				// A monster that no longer has the "Monster" tag is marked "(leaving)".
				sb.Append("monster " + m.name + " cell " + Cell(m.transform.position) + (move != null ? " speed " + move.speed.ToString("0.###", CultureInfo.InvariantCulture) : "") + (m.CompareTag("Monster") ? "" : " (leaving)") + "\n");
			}
			foreach (TowerBase t in Object.FindObjectsOfType<TowerBase>())
				if (t.isPlaced) sb.Append("tower " + t.towerName + " cell " + Cell(t.transform.position) + " upgrades " + t.upgradeCount + " fireDelay " + t.fireDelay.ToString("0.###", CultureInfo.InvariantCulture) + "\n");
			GridManager grid = Object.FindObjectOfType<GridManager>();
			// Null entries in grid.paths are skipped, but their indices still count, so path
			// numbers match the array.
			if (grid != null && grid.paths != null)
				for (int i = 0; i < grid.paths.Length; i++)
					if (grid.paths[i] != null)
						sb.Append("path " + i + ": " + string.Join(" ", grid.paths[i].Select(p => "(" + p.x + "," + p.z + ")")) + "\n");
			if (Grid.points != null)
			{
				List<string> occupied = new List<string>();
				foreach (GridPt p in Grid.points)
					if (p != null && p.occupied) occupied.Add("(" + p.x + "," + p.z + ")");
				// Occupied grid points print by x and z, or "none" when the list is empty.
				sb.Append("occupied cells: " + (occupied.Count == 0 ? "none" : string.Join(" ", occupied)) + "\n");
			}
			return sb.ToString().TrimEnd();
		}
	}
}
