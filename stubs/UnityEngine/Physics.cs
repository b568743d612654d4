// Stand-in for the Unity engine's physics, as queries on collider bounds: overlap and ray tests
// with layer masks, and OnTriggerEnter when a collider starts to overlap a trigger. No simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>The project's layer names (Unity's project settings); the host fills them.</summary>
		public static readonly string[] layerNames = new string[32];

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < layerNames.Length; i++)
				if (layerNames[i] == layerName) return i;
			return -1;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool isTrigger;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		/// <summary>The collider's world-space box.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>
		/// Overlap and ray tests in this stub use the collider's axis-aligned world bounds. A
		/// rotated BoxCollider is tested as its enclosing box, and a SphereCollider, which
		/// overrides only the overlap test, is hit by rays as its box. Unity tests each collider's
		/// actual shape.
		/// </summary>
		internal virtual bool OverlapsSphere(Vector3 center, float radius)
		{
			return bounds.SqrDistance(center) <= radius * radius;
		}

		internal virtual bool RaycastLocal(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }

		internal bool Live { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				Vector3 e = size * 0.5f;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f); }
		}

		internal override bool OverlapsSphere(Vector3 point, float r)
		{
			float d = WorldRadius + r;
			return (transform.TransformPoint(center) - point).sqrMagnitude <= d * d;
		}
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Player.Live())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.Live) list.Add(col);
			}
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Colliders(layerMask).FindAll(c => c.OverlapsSphere(position, radius)).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).Exists(c => c.OverlapsSphere(position, radius));
		}

		public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				float d;
				if (c.RaycastLocal(ray, out d) && d <= best)
				{
					best = d;
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}

		/// <summary>Sends OnTriggerEnter for each collider that started to overlap a trigger.</summary>
		internal static void StepTriggers()
		{
			// Only OnTriggerEnter is sent in this stub: there is no OnTriggerStay or
			// OnTriggerExit. Neither collider needs a Rigidbody here, unlike Unity, where trigger
			// messages need a Rigidbody on one of the pair.
			List<Collider> all = Colliders(AllLayers);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Collider trigger in all)
			{
				if (!trigger.isTrigger) continue;
				Bounds tb = trigger.bounds;
				foreach (Collider other in all)
				{
					if (other == trigger || other.gameObject == trigger.gameObject) continue;
					if (other.isTrigger && other.GetInstanceID() < trigger.GetInstanceID()) continue;
					if (!tb.Intersects(other.bounds)) continue;
					var key = (trigger, other);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(key);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var pair in entered)
			{
				if (pair.Item1.Live && pair.Item2.Live) pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
				if (pair.Item1.Live && pair.Item2.Live) pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset() { touching.Clear(); }
	}
}
