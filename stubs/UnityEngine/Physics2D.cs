// Stand-in for the Unity engine's 2D physics: rigidbodies and trigger colliders (circles and boxes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	// Mass 1, no gravity; moved each fixed step.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		internal Vector2 force;
		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += f;
			else force += f;
		}
	}

	/// <summary>
	/// There is no isTrigger here, so every overlap is handled as a trigger; Unity sends trigger
	/// messages only when one of the colliders is a trigger and otherwise resolves a collision.
	/// </summary>
	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		// Moves the bodies, then sends OnTriggerEnter2D on a pair's first overlap and OnTriggerStay2D after.
		internal static void Step()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Host.live.ToArray())
			{
				if (!go.activeInHierarchy || Host.destroyQueue.Contains(go)) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null)
				{
					body.velocity += body.force * Time.fixedDeltaTime;
					body.force = Vector2.zero;
					go.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
				}
				foreach (Component c in go.components)
					if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) colliders.Add((Collider2D)c);
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject) continue;
					Rigidbody2D ra = a.GetComponentInParent<Rigidbody2D>(), rb = b.GetComponentInParent<Rigidbody2D>();
					if (ra == rb) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (!a || !b || !a.enabled || !b.enabled) continue;
				string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				a.gameObject.SendMessage(message, b);
				b.gameObject.SendMessage(message, a);
			}
			// Pairs that stop overlapping are just dropped: no OnTriggerExit2D is sent, unlike
			// Unity.
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && b is CircleCollider2D)
			{
				float r = Radius(a) + Radius(b);
				return ((Vector2)a.transform.position - (Vector2)b.transform.position).sqrMagnitude <= r * r;
			}
			if (a is BoxCollider2D && b is BoxCollider2D)
			{
				Vector2 d = (Vector2)a.transform.position - (Vector2)b.transform.position, sa = Half(a), sb = Half(b);
				return Math.Abs(d.x) <= sa.x + sb.x && Math.Abs(d.y) <= sa.y + sb.y;
			}
			Collider2D box = a is BoxCollider2D ? a : b, circle = a is BoxCollider2D ? b : a;
			Vector2 h = Half(box), p = (Vector2)circle.transform.position - (Vector2)box.transform.position;
			Vector2 q = new Vector2(Math.Max(-h.x, Math.Min(h.x, p.x)), Math.Max(-h.y, Math.Min(h.y, p.y)));
			float rc = Radius(circle);
			return (p - q).sqrMagnitude <= rc * rc;
		}

		static float Radius(Collider2D c)
		{
			Vector3 s = c.transform.lossyScale;
			return ((CircleCollider2D)c).radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
		static Vector2 Half(Collider2D c)
		{
			Vector3 s = c.transform.lossyScale;
			Vector2 size = ((BoxCollider2D)c).size;
			return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
	}
}
