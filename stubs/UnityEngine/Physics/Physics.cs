// Stand-in for Unity's Physics (UnityEngine), written for ChibiTown's scripts: box colliders only.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Each collider is treated as a box and tested one by one against a ray, and trigger overlaps
	/// are checked once per SendTriggers call. This stub sends only OnTriggerEnter, never
	/// OnTriggerStay or OnTriggerExit, and needs no Rigidbody on either object. Unity sends all
	/// three messages, and only for pairs where at least one object has a Rigidbody.
	/// </summary>
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				if (Cross(ray, min, max, out float t) && t <= maxDistance)
					hits.Add(new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Where the ray enters the box; a ray starting inside misses it, as in Unity.
		static bool Cross(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (d == 0)
				{
					if (o < lo || o > hi) { t = 0; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0;
		}

		static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>();
			foreach (GameObject g in Runtime.AllObjects())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled) live.Add(col);
			return live;
		}

		// OnTriggerEnter to both objects the frame two boxes start to overlap, one of them a trigger.
		// Colliders of one object or of an object and its children count as one body and never meet.
		internal static void SendTriggers()
		{
			List<Collider> live = Live();
			Vector3[] mins = new Vector3[live.Count], maxs = new Vector3[live.Count];
			for (int i = 0; i < live.Count; i++) live[i].Bounds(out mins[i], out maxs[i]);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enters = new List<(Collider, Collider)>();
			int[] order = new int[live.Count];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (i, j) => mins[i].x.CompareTo(mins[j].x));
			for (int s = 0; s < order.Length; s++)
				for (int t = s + 1; t < order.Length && mins[order[t]].x <= maxs[order[s]].x; t++)
				{
					int i = order[s], j = order[t];
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
					if (Under(a.transform, b.transform) || Under(b.transform, a.transform)) continue;
					(Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
					now.Add(pair);
					if (!touching.Contains(pair)) enters.Add(pair);
				}
			touching = now;
			foreach ((Collider a, Collider b) in enters)
			{
				Enter(a, b);
				Enter(b, a);
			}
		}
		static bool Overlap(Vector3 min1, Vector3 max1, Vector3 min2, Vector3 max2)
		{
			for (int k = 0; k < 3; k++)
				if (min1[k] > max2[k] || min2[k] > max1[k]) return false;
			return true;
		}
		static bool Under(Transform t, Transform ancestor)
		{
			for (; !(t is null); t = t._parent)
				if (ReferenceEquals(t, ancestor)) return true;
			return false;
		}
		static void Enter(Collider c, Collider other)
		{
			foreach (Component m in c.gameObject.components.ToArray())
				if (m is MonoBehaviour b && !b.destroyed) Runtime.Send(b, "OnTriggerEnter", other);
		}
	}
}
