// Stand-in for the engine's physics, kept plain: every enabled collider of an active object is a
// box around its transform; rays and spheres test those boxes; boxes that start to overlap send
// OnTriggerEnter or OnCollisionEnter; a Rigidbody moves by its velocity, a CharacterController by
// Move on the ground plane y = 0. No solver and no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal virtual Vector3 BoxSize { get { return Vector3.one; } }
		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }

		internal bool Takes { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(scale, BoxCenter);
			Vector3 s = Vector3.Scale(scale, BoxSize);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		internal override Vector3 BoxSize { get { return size; } }
		internal override Vector3 BoxCenter { get { return center; } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		/// <summary>Translates, never below the ground plane y = 0.</summary>
		public void Move(Vector3 motion)
		{
			// Unlike Unity's CharacterController.Move, which slides along colliders and returns
			// CollisionFlags, this stub ignores every collider, returns nothing and is stopped
			// only by the plane y = 0.
			if (!enabled) return;
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (p.y < 0) p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1;
		public Vector3 velocity { get; set; }

		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		/// <summary>
		/// Always the collider's own transform, whereas Unity returns the attached Rigidbody's
		/// transform when there is one.
		/// </summary>
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> All()
		{
			return Host.Active<Collider>().Where(c => c.Takes).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			// Passes -1, every layer, whereas Unity's overload without a mask uses
			// DefaultRaycastLayers and so skips the Ignore Raycast layer.
			return Raycast(origin, direction, out hitInfo, maxDistance, -1);
		}

		/// <summary>The nearest box the ray enters within maxDistance on a layer in layerMask; boxes
		/// holding the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float length = direction.magnitude;
			if (length == 0) return false;
			Vector3 d = direction / length;
			float best = float.MaxValue;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				if (Inside(origin, min, max)) continue;
				if (Enter(origin, d, min, max, out float t) && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (ds[i] == 0)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near <= far;
		}

		/// <summary>The boxes that touch the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return All().Where(c =>
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				Vector3 nearest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
				return (nearest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		static bool Moves(GameObject g) { return g.GetComponent<Rigidbody>() != null || g.GetComponent<CharacterController>() != null; }

		/// <summary>One fixed step: rigidbodies move by their velocity, then new overlaps send their messages.</summary>
		internal static void Simulate()
		{
			foreach (Rigidbody body in Host.Active<Rigidbody>())
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			List<Collider> all = All();
			var min = new Vector3[all.Count];
			var max = new Vector3[all.Count];
			var moves = new bool[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				all[i].Bounds(out min[i], out max[i]);
				moves[i] = Moves(all[i].gameObject);
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || !(moves[i] || moves[j])) continue;
					Vector3 amin = min[i], amax = max[i], bmin = min[j], bmax = max[j];
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only Enter messages are sent, never the Stay or Exit that Unity also sends.
					// A CharacterController counts as moving here, so it gets OnCollisionEnter,
					// where Unity reports its hits through OnControllerColliderHit.
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						Send(a, "OnCollisionEnter", new Collision { collider = b });
						Send(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider to, string message, object value)
		{
			foreach (MonoBehaviour m in to.gameObject.Behaviours(false))
				if (!m.destroyed && to.gameObject.activeInHierarchy)
					Host.Safely(() => m.Call(message, value, true));
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}
	}
}
