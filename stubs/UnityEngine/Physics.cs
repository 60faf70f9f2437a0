// Stand-in for the Unity engine's physics: plain box physics only. Rays hit every active box, and each
// fixed step every Rigidbody's box is tested against the other boxes to send the trigger and collision
// messages. No push-out and no gravity: the scripts move their bodies themselves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionDetectionMode { Discrete, Continuous }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		// World bounds of the box, from its centre, size and the transform.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			transform.World(out var position, out var r, out var scale);
			Vector3 mid = position + r * Vector3.Scale(scale, center), half = Vector3.Scale(scale, size) / 2;
			Vector3 x = r * new Vector3(half.x, 0, 0), y = r * new Vector3(0, half.y, 0), z = r * new Vector3(0, 0, half.z);
			var extent = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
			min = mid - extent;
			max = mid + extent;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static float minPenetrationForPenalty = 0.05f;
		internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> ActiveBoxes()
		{
			var boxes = new List<BoxCollider>();
			Engine.boxes.RemoveAll(box => box.destroyed);
			foreach (var box in Engine.boxes)
				if (box.gameObject.activeInHierarchy) boxes.Add(box);
			return boxes;
		}

		// A ray that starts inside a box does not hit that box, as in the engine.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero || maxDistance <= 0) return hits.ToArray();
			foreach (var box in ActiveBoxes())
			{
				box.Bounds(out var min, out var max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Get(origin, axis), d = Get(dir, axis), lo = Get(min, axis), hi = Get(max, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || near > far || near < 0 || near > maxDistance) continue;
				hits.Add(new RaycastHit { transform = box.transform, point = origin + dir * near, distance = near });
			}
			// Hits are sorted nearest first here, while Unity's RaycastAll returns them in no
			// guaranteed order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		// One fixed step: every pair of overlapping boxes of which one carries a Rigidbody.
		internal static void Step()
		{
			var boxes = ActiveBoxes();
			var mins = new Vector3[boxes.Count];
			var maxs = new Vector3[boxes.Count];
			for (int i = 0; i < boxes.Count; i++) boxes[i].Bounds(out mins[i], out maxs[i]);
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// isKinematic is not checked here. In Unity, a pair with no non-kinematic
					// Rigidbody gets trigger messages but no collision messages.
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
					Vector3 aMin = mins[i], aMax = maxs[i], bMin = mins[j], bMax = maxs[j];
					int axis = -1;
					float least = float.MaxValue;
					for (int k = 0; k < 3; k++)
					{
						float overlap = Math.Min(Get(aMax, k), Get(bMax, k)) - Math.Max(Get(aMin, k), Get(bMin, k));
						if (overlap < 0) { axis = -2; break; }
						if (overlap < least) { least = overlap; axis = k; }
					}
					if (axis < 0) continue;
					var pair = (a, b);
					now.Add(pair);
					bool entered = !contacts.Contains(pair);
					// Enter on the first step of an overlap, Stay on every step of it.
					if (a.isTrigger || b.isTrigger)
					{
						if (entered) Engine.Message(a.gameObject, "OnTriggerEnter", b);
						if (entered) Engine.Message(b.gameObject, "OnTriggerEnter", a);
						Engine.Message(a.gameObject, "OnTriggerStay", b);
						Engine.Message(b.gameObject, "OnTriggerStay", a);
						continue;
					}
					float side = Get(aMin, axis) + Get(aMax, axis) >= Get(bMin, axis) + Get(bMax, axis) ? 1 : -1;
					var normal = new Vector3(axis == 0 ? side : 0, axis == 1 ? side : 0, axis == 2 ? side : 0);
					var toA = new Collision { gameObject = b.gameObject, contacts = new[] { new ContactPoint { normal = normal } } };
					var toB = new Collision { gameObject = a.gameObject, contacts = new[] { new ContactPoint { normal = -normal } } };
					if (entered) Engine.Message(a.gameObject, "OnCollisionEnter", toA);
					if (entered) Engine.Message(b.gameObject, "OnCollisionEnter", toB);
					Engine.Message(a.gameObject, "OnCollisionStay", toA);
					Engine.Message(b.gameObject, "OnCollisionStay", toB);
				}
			// Only trigger pairs get an exit message here, while Unity also sends OnCollisionExit
			// when a collision ends.
			foreach (var pair in contacts)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
				{
					if (!pair.Item1.destroyed) Engine.Message(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
					if (!pair.Item2.destroyed) Engine.Message(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
				}
			contacts.Clear();
			contacts.UnionWith(now);
		}
	}
}
