// Stand-in for the Unity engine's camera and screen: an orthographic projection from the camera's
// transform and orthographicSize, and the screen size the host sets.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Plain fields the host sets, unlike Unity, where Screen.width and height are read-only
		/// and report the real screen.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
		public static float dpi = 96f;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = Color.black;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.Live())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Always projects orthographically, whatever orthographic holds, unlike Unity, which uses
		/// a perspective projection when orthographic is false.
		/// </summary>
		Vector3 ViewportOffset(float vx, float vy)
		{
			return transform.right * ((vx * 2f - 1f) * orthographicSize * aspect) + transform.up * ((vy * 2f - 1f) * orthographicSize);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + ViewportOffset(position.x / Screen.width, position.y / Screen.height) + transform.forward * nearClipPlane;
			return new Ray(origin, transform.forward);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + ViewportOffset(position.x / Screen.width, position.y / Screen.height) + transform.forward * position.z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f, (local.y / orthographicSize + 1f) / 2f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
