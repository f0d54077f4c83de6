// Plain stand-in for the Unity engine (not Unity's code): plain physics for the game's scripts:
// gravity on rigidbodies, axis-aligned colliders a sphere rests on and bumps into, triggers,
// downward rays and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		internal bool Contains(Vector3 p) { return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z; }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// These bounds take neither the transform's scale nor its rotation into account, unlike
		/// Unity's world-space bounds; the SphereCollider's bounds below likewise ignore scale.
		/// </summary>
		public override Bounds bounds { get { return new Bounds { center = transform.position + center, extents = size * 0.5f }; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds { center = transform.position + center, extents = Vector3.one * radius }; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		internal Vector3? target;
		internal List<Collider> touching = new List<Collider>();

		public void MovePosition(Vector3 position) { target = position; }

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static List<Collider> Solids()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && !((Collider)c).isTrigger) all.Add((Collider)c);
			return all;
		}

		/// <summary>
		/// Moves each rigidbody's sphere by its velocity (or to its MovePosition target), keeps frozen
		/// axes, pushes it out of solid colliders to 0.001 inside them (as the engine's solver leaves a
		/// pressed body) and sends OnCollisionEnter when a contact begins.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Collider> solids = null;
			foreach (GameObject go in Engine.Live())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || !go.activeInHierarchy) continue;
				Vector3 start = go.transform.position;
				if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
				Vector3 p = (rb.target ?? start) + rb.velocity * dt;
				rb.target = null;
				SphereCollider sphere = go.GetComponent<SphereCollider>();
				List<Collider> now = new List<Collider>();
				// Only a body with a non-trigger SphereCollider is collided, and every other
				// collider, spheres included, is met as its axis-aligned bounds box; in Unity any
				// collider shape on a rigidbody collides, against the other collider's true shape.
				if (sphere != null && !sphere.isTrigger)
				{
					if (solids == null) solids = Solids();
					foreach (Collider other in solids)
					{
						if (ReferenceEquals(other.gameObject, go)) continue;
						Bounds b = other.bounds;
						Vector3 c = p + sphere.center;
						Vector3 q = new Vector3(Mathf.Clamp(c.x, b.min.x, b.max.x), Mathf.Clamp(c.y, b.min.y, b.max.y), Mathf.Clamp(c.z, b.min.z, b.max.z));
						Vector3 d = c - q;
						float dist = d.magnitude;
						if (dist > sphere.radius + 0.01f) continue;
						now.Add(other);
						if (dist >= sphere.radius - 0.001f) continue;
						Vector3 n;
						float push;
						if (dist > 1e-6f) { n = d / dist; push = sphere.radius - 0.001f - dist; }
						else
						{
							float[] depth = { c.x - b.min.x, b.max.x - c.x, c.y - b.min.y, b.max.y - c.y, c.z - b.min.z, b.max.z - c.z };
							int i = Array.IndexOf(depth, depth.Min());
							Vector3[] dirs = { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1), new Vector3(0, 0, 1) };
							n = dirs[i];
							push = depth[i] + sphere.radius - 0.001f;
						}
						p = p + n * push;
						float into = Vector3.Dot(rb.velocity, n);
						if (into < 0) rb.velocity = rb.velocity - n * into;
					}
				}
				RigidbodyConstraints k = rb.constraints;
				if ((k & RigidbodyConstraints.FreezePositionX) != 0) { p.x = start.x; rb.velocity.x = 0; }
				if ((k & RigidbodyConstraints.FreezePositionY) != 0) { p.y = start.y; rb.velocity.y = 0; }
				if ((k & RigidbodyConstraints.FreezePositionZ) != 0) { p.z = start.z; rb.velocity.z = 0; }
				go.transform.position = p;
				foreach (Collider other in now)
				{
					if (rb.touching.Contains(other)) continue;
					Engine.SendTo(go, "OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
					Engine.SendTo(other.gameObject, "OnCollisionEnter", new Collision { gameObject = go, collider = sphere });
				}
				rb.touching = now;
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance);
		}

		/// <summary>Nearest hit on a solid collider's box, skipping any collider the ray starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			Vector3 dir = direction.normalized;
			// Trigger colliders are never hit here; Unity's Raycast hits them by default unless
			// queriesHitTriggers is turned off.
			foreach (Collider c in Solids())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = best;
				float[] o = { origin.x, origin.y, origin.z }, v = { dir.x, dir.y, dir.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(v[i]) < 1e-8f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
					float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				found = true;
				hitInfo = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
			}
			return found;
		}
	}
}
