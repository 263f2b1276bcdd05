// Stand-in for Unity's physics (Unity is not on these machines): sphere colliders, rigidbodies
// without gravity, collision and trigger messages, raycasts and a nav mesh agent that walks
// straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;

		internal virtual float worldRadius => 0;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>Mass 1, no gravity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime; }
	}

	public class Collision
	{
		internal Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			// Always true in this stub, and the agent then heads straight at the point; Unity's
			// agent plans a path over the nav mesh.
			return true;
		}

		internal void Step(float dt)
		{
			if (destination == null) return;
			Vector3 way = destination.Value - transform.position;
			float step = speed * dt;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add(Pair(collider1, collider2)); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		/// <summary>Every object is on the Default layer, so a mask without it hits nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Raycast(ray, out hitInfo) && (layerMask & 1) != 0 && (hitInfo.point - ray.origin).magnitude <= maxDistance;

		/// <summary>The nearest non-trigger collider along the ray; colliders that hold the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			// Triggers are skipped in this stub, while Unity's raycasts hit triggers unless
			// queriesHitTriggers is turned off.
			foreach (Collider c in Colliders().Where(c => !c.isTrigger))
			{
				Vector3 toCenter = c.transform.position - origin;
				float r = c.worldRadius, along = Vector3.Dot(toCenter, d);
				float miss = toCenter.magnitude * toCenter.magnitude - along * along;
				if (toCenter.magnitude <= r || along < 0 || miss > r * r) continue;
				float distance = along - (float)Math.Sqrt(r * r - miss);
				if (distance < nearest)
				{
					nearest = distance;
					hitInfo.collider = c;
					hitInfo.point = origin + d * distance;
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Clear()
		{
			touching.Clear();
			ignored.Clear();
		}

		/// <summary>Moves bodies and agents, then sends the messages of pairs that start or stop overlapping.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Driver.Active().Where(o => !o.destroyed).ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic) go.transform.position += body.velocity * dt;
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled) agent.Step(dt);
			}
			// Sweep along x: only colliders whose x extents meet are compared.
			Collider[] colliders = Colliders().OrderBy(c => c.transform.position.x - c.worldRadius).ToArray();
			Vector3[] at = colliders.Select(c => c.transform.position).ToArray();
			float[] radius = colliders.Select(c => c.worldRadius).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length && at[j].x - radius[j] < at[i].x + radius[i]; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(at[i], at[j]) >= radius[i] + radius[j]) continue;
					(Collider, Collider) pair = Pair(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// No rigidbody is needed for trigger messages in this stub, unlike Unity,
					// which sends them only when one of the pair has a rigidbody.
					if (a.isTrigger || b.isTrigger) Both(a, b, "OnTriggerEnter");
					else if ((HasBody(a) || HasBody(b)) && !ignored.Contains(pair))
					{
						// Only the message is sent: bodies keep their velocities and pass through
						// each other, and a kinematic body counts, whereas Unity sends no
						// collision message between two kinematic bodies.
						Driver.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						Driver.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray())
				if (!a.gameObject.destroyed && !b.gameObject.destroyed) Both(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Both(Collider a, Collider b, string message)
		{
			Driver.Send(a.gameObject, message, b);
			Driver.Send(b.gameObject, message, a);
		}

		static IEnumerable<Collider> Colliders() => Driver.Active().Where(o => !o.destroyed).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null) return true;
			return false;
		}

		static (Collider, Collider) Pair(Collider a, Collider b) => a.id < b.id ? (a, b) : (b, a);
	}
}
