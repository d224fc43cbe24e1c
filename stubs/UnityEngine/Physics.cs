// Stand-in for Unity's physics (namespace UnityEngine): axis-aligned box colliders, no gravity.
// Raycast, OverlapSphere and IgnoreCollision as named; each frame rigidbodies move by their velocity,
// and a moving box (a rigidbody's or a CharacterController's, children included) that starts to
// overlap another sends OnCollisionEnter, or OnTriggerEnter where one is a trigger, to both objects.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min => transform.position + center - size / 2;
		internal Vector3 Max => transform.position + center + size / 2;
		internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation;
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static List<Collider> Colliders() => Host.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, float.PositiveInfinity);

		/// <summary>The nearest box the ray enters within distance; triggers and boxes holding the origin are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			// Triggers are always skipped here; in Unity, raycasts hit triggers unless
			// Physics.queriesHitTriggers or the query says otherwise.
			foreach (Collider c in Colliders().Where(c => !c.isTrigger))
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Vector3 min = c.Min, max = c.Max;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					float o = Get(origin, a), dir = Get(d, a), lo = Get(min, a), hi = Get(max, a);
					if (MathF.Abs(dir) < 1e-8f)
					{
						if (o < lo || o > hi) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > near) near = t1;
					far = MathF.Min(far, t2);
				}
				if (near > far || near < 0 || near > distance || near >= hit.distance) continue;
				hit = new RaycastHit { point = origin + d * near, distance = near, collider = c };
			}
			return hit.collider != null;
		}

		static float Get(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;

		/// <summary>Each live collider whose box comes within radius of the point.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c =>
			{
				Vector3 min = c.Min, max = c.Max;
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		/// <summary>The object that moves a collider: the nearest one up its hierarchy with a Rigidbody or CharacterController.</summary>
		static GameObject Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null || t.gameObject.GetComponent<CharacterController>() != null) return t.gameObject;
			return null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		internal static void Step()
		{
			foreach (Rigidbody r in Host.Live().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
				r.transform.position += r.velocity * Time.deltaTime;
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider, Collider)>();
			// A CharacterController counts as a body here, so its box sends OnCollisionEnter,
			// which Unity's CharacterController does not; Unity reports its hits through
			// OnControllerColliderHit.
			foreach (Collider a in all.Where(c => Body(c) != null))
				foreach (Collider b in all)
				{
					if (a == b || Body(a) == Body(b) || ignored.Contains((a, b)) || now.Contains((b, a)) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) enter.Add((a, b));
				}
			touching = now;
			// Only entry is reported; Unity also sends the Stay and Exit messages for collisions
			// and triggers.
			foreach (var (a, b) in enter)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
		}

		static void Send(GameObject g, string message, object arg)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Host.Send(b, message, arg);
		}
	}
}
