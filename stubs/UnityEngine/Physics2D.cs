// Stand-in for Unity's 2D physics, plain: Rigidbody2D integrates forces, impulses, gravity, drag
// and velocity each fixed step; box and circle colliders that overlap send OnTriggerEnter2D (a
// trigger) or OnCollisionEnter2D/Exit2D, and bodies are kept out of solid colliders. Enough for a
// ball to be shot into a goal; no more (no rotation of shapes, no friction, no joints).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		internal Vector2 _force;
		internal float _torque;

		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool fixedAngle;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += force / mass;
			else _force += force;
		}

		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode)
		{
			// An impulse torque is divided by mass here, and so is a plain torque in Step, unlike
			// Unity, which divides torque by the body's rotational inertia.
			if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass * Mathf.Rad2Deg;
			else _torque += torque;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 center;

		/// <summary>The body this collider moves with: on its own object or a parent.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var b = t.GetComponent<Rigidbody2D>();
					if (b != null) return b;
				}
				return null;
			}
		}

		internal Vector2 WorldCenter { get { return transform.TransformPoint(center); } }
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
		internal virtual float Radius { get { return -1f; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 HalfSize
		{
			get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float Radius
		{
			get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector2 relativeVelocity;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>Bounce kept along the contact normal when a body hits a solid collider.</summary>
		public static float Bounciness = 0.5f;

		private static HashSet<Tuple<Collider2D, Collider2D>> _touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Step(float dt)
		{
			var bodies = Object.FindObjectsOfType<Rigidbody2D>();
			foreach (var b in bodies)
			{
				if (b.isKinematic) { b._force = Vector2.zero; b._torque = 0; continue; }
				b.velocity += (gravity * b.gravityScale + b._force / b.mass) * dt;
				b.velocity *= 1f / (1f + b.drag * dt);
				if (!b.fixedAngle)
				{
					b.angularVelocity += b._torque / b.mass * Mathf.Rad2Deg * dt;
					b.angularVelocity *= 1f / (1f + b.angularDrag * dt);
					b.transform.rotation = Quaternion.Euler(0, 0, b.transform.eulerAngles.z + b.angularVelocity * dt);
				}
				b.position += b.velocity * dt;
				b._force = Vector2.zero; b._torque = 0;
			}
			Contacts();
		}

		private static void Contacts()
		{
			// A collider scaled to zero has no shape (as in Box2D), so it touches nothing.
			var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (c.Radius > 0 || (c.HalfSize.x > 0 && c.HalfSize.y > 0))).ToArray();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], c = colliders[j];
					Rigidbody2D ba = a.attachedRigidbody, bc = c.attachedRigidbody;
					if (ba == bc || (ba == null && bc == null)) continue;
					if ((ba == null || ba.isKinematic) && (bc == null || bc.isKinematic) && !a.isTrigger && !c.isTrigger) continue;
					Vector2 normal; float depth;
					if (!Overlap(a, c, out normal, out depth)) continue;
					var pair = Tuple.Create(a, c);
					now.Add(pair);
					bool entered = !_touching.Contains(pair);
					if (a.isTrigger || c.isTrigger)
					{
						// Only the enter message is sent for triggers, and no OnCollisionStay2D is
						// sent, unlike Unity, which also sends OnTriggerStay2D and OnTriggerExit2D
						// for triggers and OnCollisionStay2D for collisions.
						if (entered) { Message(a, "OnTriggerEnter2D", c); Message(c, "OnTriggerEnter2D", a); }
						continue;
					}
					var relative = (bc != null ? bc.velocity : Vector2.zero) - (ba != null ? ba.velocity : Vector2.zero);
					Resolve(ba, bc, normal, depth);
					if (entered)
					{
						Message(a, "OnCollisionEnter2D", new Collision2D { collider = c, rigidbody = bc, relativeVelocity = relative });
						Message(c, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = ba, relativeVelocity = -relative });
					}
				}
			foreach (var gone in _touching.Where(p => !now.Contains(p)).ToList())
			{
				if (gone.Item1 == null || gone.Item2 == null || gone.Item1.isTrigger || gone.Item2.isTrigger) continue;
				Message(gone.Item1, "OnCollisionExit2D", new Collision2D { collider = gone.Item2, rigidbody = gone.Item2.attachedRigidbody });
				Message(gone.Item2, "OnCollisionExit2D", new Collision2D { collider = gone.Item1, rigidbody = gone.Item1.attachedRigidbody });
			}
			_touching = now;
		}

		private static void Message(Collider2D target, string name, object arg)
		{
			Engine.Send(target.gameObject, name, arg);
			var body = target.attachedRigidbody;
			if (body != null && body.gameObject != target.gameObject) Engine.Send(body.gameObject, name, arg);
		}

		/// <summary>Pushes the bodies apart along the normal (from a to c) and removes their closing speed.</summary>
		private static void Resolve(Rigidbody2D a, Rigidbody2D c, Vector2 normal, float depth)
		{
			bool moveA = a != null && !a.isKinematic, moveC = c != null && !c.isKinematic;
			float wa = moveA ? (moveC ? c.mass / (a.mass + c.mass) : 1f) : 0f, wc = moveC ? 1f - wa : 0f;
			if (moveA) a.position -= normal * depth * wa;
			if (moveC) c.position += normal * depth * wc;
			var va = moveA ? a.velocity : Vector2.zero;
			var vc = moveC ? c.velocity : Vector2.zero;
			float closing = Vector2.Dot(va - vc, normal);
			if (closing <= 0) return;
			if (moveA && moveC)
			{
				float j = (1 + Bounciness) * closing / (1 / a.mass + 1 / c.mass);
				a.velocity -= normal * (j / a.mass);
				c.velocity += normal * (j / c.mass);
			}
			else if (moveA) a.velocity -= normal * closing * (1 + Bounciness);
			else c.velocity += normal * closing * (1 + Bounciness);
		}

		private static bool Overlap(Collider2D a, Collider2D c, out Vector2 normal, out float depth)
		{
			normal = Vector2.up; depth = 0;
			Vector2 pa = a.WorldCenter, pc = c.WorldCenter, d = pc - pa;
			if (a.Radius >= 0 && c.Radius >= 0)
			{
				float r = a.Radius + c.Radius, m = d.magnitude;
				if (m >= r) return false;
				normal = m > 1e-5f ? d / m : Vector2.up; depth = r - m;
				return true;
			}
			if (a.Radius >= 0 || c.Radius >= 0)
			{
				bool circleFirst = a.Radius >= 0;
				Collider2D circle = circleFirst ? a : c, box = circleFirst ? c : a;
				Vector2 pcirc = circle.WorldCenter, pbox = box.WorldCenter, h = box.HalfSize;
				var closest = new Vector2(Mathf.Clamp(pcirc.x, pbox.x - h.x, pbox.x + h.x), Mathf.Clamp(pcirc.y, pbox.y - h.y, pbox.y + h.y));
				var diff = pcirc - closest;
				float m = diff.magnitude, r = circle.Radius;
				if (m >= r) return false;
				Vector2 n; // from box to circle
				if (m > 1e-5f) { n = diff / m; depth = r - m; }
				else
				{
					var rel = pcirc - pbox;
					float ox = h.x - Math.Abs(rel.x), oy = h.y - Math.Abs(rel.y);
					if (ox < oy) { n = new Vector2(Mathf.Sign(rel.x), 0); depth = ox + r; }
					else { n = new Vector2(0, Mathf.Sign(rel.y)); depth = oy + r; }
				}
				normal = circleFirst ? -n : n;
				return true;
			}
			Vector2 ha = a.HalfSize, hc = c.HalfSize;
			float px = ha.x + hc.x - Math.Abs(d.x), py = ha.y + hc.y - Math.Abs(d.y);
			if (px <= 0 || py <= 0) return false;
			if (px < py) { normal = new Vector2(Mathf.Sign(d.x), 0); depth = px; }
			else { normal = new Vector2(0, Mathf.Sign(d.y)); depth = py; }
			return true;
		}
	}
}
