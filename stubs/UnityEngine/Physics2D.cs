// Stand-in for the engine's 2D physics: a plain step with no gravity and no solver. Bodies move by
// their velocity each fixed step; colliders are circles. A pair reports when it starts to overlap;
// a solid pair also reports in each later step in which its colliders still overlap and close in on
// each other, so a body that a script turned the wrong way at a wall is turned back out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float rotation;

		/// <summary>A force over one fixed step, on a body of mass 1.</summary>
		public void AddForce(Vector2 force)
		{
			velocity += force * Time.fixedDeltaTime;
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			AddForce(force);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual float WorldRadius { get { return 0; } }
		internal Vector2 Center { get { return transform.position; } }
		internal Rigidbody2D Body { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal Vector2 Velocity { get { Rigidbody2D body = Body; return body == null ? Vector2.zero : body.velocity; } }
		internal bool Live { get { return enabled && !IsGone && gameObject.activeInHierarchy; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float WorldRadius { get { return radius * Math.Abs(transform.lossyScale.x); } }
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>With a zero direction: the collider under the point, the one whose centre is nearest.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				float d = Vector2.Distance(origin, c.Center);
				if (d <= c.WorldRadius && d < best)
				{
					best = d;
					hit.collider = c;
					hit.transform = c.transform;
				}
			}
			return hit;
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				foreach (Collider2D c in go.Components<Collider2D>())
				{
					if (c.Live) { all.Add(c); }
				}
			}
			return all;
		}

		internal static void Simulate()
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || !go.activeInHierarchy) { continue; }
				go.transform.position = (Vector2)go.transform.position + body.velocity * Time.fixedDeltaTime;
				go.transform.rotation = Quaternion.Euler(0, 0, body.rotation);
			}

			List<Collider2D> all = Colliders();
			Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D>();
			foreach (Collider2D c in all) { bodies[c] = c.Body; }
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if ((bodies[a] == null && bodies[b] == null) || bodies[a] == bodies[b]) { continue; }
					Vector2 apart = b.Center - a.Center;
					float reach = a.WorldRadius + b.WorldRadius;
					if (apart.sqrMagnitude >= reach * reach) { continue; }
					now.Add((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (touching.Contains((a, b))) { continue; }
						Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
						Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
					}
					else if (!touching.Contains((a, b)) || Vector2.Dot(a.Velocity - b.Velocity, apart) > 0)
					{
						Vector2 va = a.Velocity, vb = b.Velocity;
						Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = va - vb });
						Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = vb - va });
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
