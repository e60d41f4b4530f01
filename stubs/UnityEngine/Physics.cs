// Plain stand-in for Unity's physics: axis-aligned boxes and spheres (rotation ignored), simple rigidbody steps, trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Slop = 0.01f; // solid colliders this close still count as touching

		class Pair { public Collider a, b; public bool trigger; }
		static List<Pair> pairs = new List<Pair>();

		// Nearest non-trigger collider of an active object on the mask; rays starting inside a collider ignore it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float len = direction.magnitude;
			if (len < 1e-6f) return false;
			Vector3 d = direction * (1 / len);
			bool found = false;
			foreach (Collider c in Colliders(null))
			{
				float t; Vector3 n;
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0 || !RayHit(c, origin, d, out t, out n)) continue;
				if (t > distance || (found && t >= hit.distance)) continue;
				found = true;
				hit.point = origin + d * t; hit.normal = n; hit.distance = t; hit.collider = c;
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		internal static void Clear()
		{
			pairs.Clear();
		}

		// One step: move the non-kinematic bodies, push their spheres out of solids, then send the contact messages.
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Collider> cols = Colliders(bodies);
			Rigidbody[] owner = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++) owner[i] = cols[i].attachedRigidbody;

			foreach (Rigidbody rb in bodies)
			{
				Vector3 acc = rb.accel, dv = rb.deltaV, aacc = rb.angAccel, dw = rb.deltaW;
				rb.accel = rb.deltaV = rb.angAccel = rb.deltaW = Vector3.zero;
				if (rb.isKinematic) continue;
				if (rb.useGravity) acc += gravity;
				rb.velocity = (rb.velocity + acc * dt + dv) * MathF.Max(0, 1 - rb.drag * dt);
				rb.angularVelocity = (rb.angularVelocity + aacc * dt + dw) * MathF.Max(0, 1 - rb.angularDrag * dt);
				Move(rb, cols, owner, dt);
			}

			// Pairs with at least one rigidbody; two rigidbodies' colliders are paired once (i < j).
			List<Pair> now = new List<Pair>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (owner[i] == null) continue;
				for (int j = 0; j < cols.Count; j++)
				{
					if (i == j || ReferenceEquals(owner[j], owner[i]) || (owner[j] != null && j < i)) continue;
					bool trigger = cols[i].isTrigger || cols[j].isTrigger;
					Vector3 n;
					float depth = Depth(cols[i], cols[j], out n);
					if (trigger ? depth <= 0 : depth < -Slop) continue;
					// As in Unity, solid contacts between kinematic bodies and static colliders send nothing.
					if (!trigger && owner[i].isKinematic && (owner[j] == null || owner[j].isKinematic)) continue;
					now.Add(new Pair { a = cols[i], b = cols[j], trigger = trigger });
				}
			}
			List<Pair> old = pairs;
			pairs = now;
			foreach (Pair p in now)
				Fire(p, old.Exists(q => Same(p, q)) ? "Stay" : "Enter");
			foreach (Pair q in old)
				if (!now.Exists(p => Same(p, q)) && q.a && q.b) Fire(q, "Exit");
		}

		static bool Same(Pair p, Pair q)
		{
			return p.trigger == q.trigger && ((ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b)) || (ReferenceEquals(p.a, q.b) && ReferenceEquals(p.b, q.a)));
		}

		static void Fire(Pair p, string phase)
		{
			string msg = (p.trigger ? "OnTrigger" : "OnCollision") + phase;
			Send(p.a, p.b, msg, p.trigger);
			Send(p.b, p.a, msg, p.trigger);
		}

		// To the collider's object and, if elsewhere, its rigidbody's object.
		static void Send(Collider self, Collider other, string msg, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject };
			GameObject go = self.gameObject;
			Rigidbody rb = self.attachedRigidbody;
			if (go) go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			if (rb && !ReferenceEquals(rb.gameObject, go)) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Colliders (and rigidbodies, if a list is given) of active scene objects.
		static List<Collider> Colliders(List<Rigidbody> bodies)
		{
			List<Collider> cols = new List<Collider>();
			foreach (GameObject go in GameObject.all)
			{
				if (!go.activeInScene) continue;
				foreach (Component comp in go.components)
				{
					if (comp is Collider && comp) cols.Add((Collider)comp);
					else if (bodies != null && comp is Rigidbody && comp) bodies.Add((Rigidbody)comp);
				}
			}
			return cols;
		}

		// Moves in substeps no longer than the smallest own sphere radius, so fast balls don't pass through walls.
		static void Move(Rigidbody rb, List<Collider> cols, Rigidbody[] owner, float dt)
		{
			List<Collider> spheres = new List<Collider>();
			float minR = float.MaxValue;
			for (int i = 0; i < cols.Count; i++)
			{
				Vector3 c, half; float r;
				if (!ReferenceEquals(owner[i], rb) || cols[i].isTrigger) continue;
				cols[i].Shape(out c, out half, out r);
				if (r > 0) { spheres.Add(cols[i]); minR = MathF.Min(minR, r); }
			}
			int steps = spheres.Count == 0 ? 1 : (int)Math.Clamp(MathF.Ceiling(rb.velocity.magnitude * dt / minR), 1, 20);
			// A body that a script put into a solid since the last step is pushed out before it moves, as Unity's solver does.
			foreach (Collider me in spheres) Resolve(rb, me, cols, owner);
			for (int s = 0; s < steps; s++)
			{
				rb.transform.position += rb.velocity * (dt / steps);
				foreach (Collider me in spheres) Resolve(rb, me, cols, owner);
			}
		}

		// Pushes the sphere out of every solid it overlaps, deepest first (so seams between boxes don't snag),
		// and removes the velocity into the surface (bouncing by the other's PhysicMaterial.bounciness).
		static void Resolve(Rigidbody rb, Collider me, List<Collider> cols, Rigidbody[] owner)
		{
			List<KeyValuePair<float, Collider>> hits = new List<KeyValuePair<float, Collider>>();
			for (int i = 0; i < cols.Count; i++)
			{
				Vector3 n;
				if (ReferenceEquals(owner[i], rb) || cols[i].isTrigger) continue;
				float depth = Depth(me, cols[i], out n);
				if (depth > 0) hits.Add(new KeyValuePair<float, Collider>(depth, cols[i]));
			}
			hits.Sort((x, y) => y.Key.CompareTo(x.Key));
			foreach (KeyValuePair<float, Collider> h in hits)
			{
				Vector3 n;
				float depth = Depth(me, h.Value, out n);
				if (depth <= 0) continue;
				rb.transform.position += n * depth;
				float vn = Vector3.Dot(rb.velocity, n);
				float bounce = h.Value.mat != null ? h.Value.mat.bounciness : 0;
				if (vn < 0) rb.velocity -= n * (vn * (1 + bounce));
			}
		}

		// How deep a overlaps b (negative: apart) and the direction that pushes a out of b.
		static float Depth(Collider a, Collider b, out Vector3 n)
		{
			Vector3 ca, ha, cb, hb; float ra, rb;
			a.Shape(out ca, out ha, out ra);
			b.Shape(out cb, out hb, out rb);
			if (ra < 0 && rb >= 0)
			{
				float depth = Depth(b, a, out n);
				n = -n;
				return depth;
			}
			if (ra >= 0 && rb >= 0)
			{
				Vector3 d = ca - cb; float len = d.magnitude;
				n = len > 1e-6f ? d * (1 / len) : Vector3.up;
				return ra + rb - len;
			}
			float extra = 0;
			if (ra >= 0)
			{
				// Sphere and box: from the closest point of the box, unless the centre is inside it.
				Vector3 p = new Vector3(Math.Clamp(ca.x, cb.x - hb.x, cb.x + hb.x), Math.Clamp(ca.y, cb.y - hb.y, cb.y + hb.y), Math.Clamp(ca.z, cb.z - hb.z, cb.z + hb.z));
				Vector3 d = ca - p; float len = d.magnitude;
				if (len > 1e-6f) { n = d * (1 / len); return ra - len; }
				ha = Vector3.zero; extra = ra;
			}
			// Boxes (or a centre inside a box): the least-penetration axis.
			float best = float.MaxValue; n = Vector3.up;
			for (int i = 0; i < 3; i++)
			{
				float di = Get(ca, i) - Get(cb, i), o = Get(ha, i) + Get(hb, i) - MathF.Abs(di);
				if (o < best) { best = o; n = Axis(i, di < 0 ? -1 : 1); }
			}
			return best + extra;
		}

		// Distance t along the unit direction d to where the ray enters c, and the normal there.
		static bool RayHit(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			Vector3 cen, half; float r;
			c.Shape(out cen, out half, out r);
			t = 0; n = Vector3.zero;
			if (r >= 0)
			{
				Vector3 m = o - cen;
				float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
				if (q <= 0 || b > 0 || disc < 0) return false;
				t = -b - MathF.Sqrt(disc);
				n = (o + d * t - cen).normalized;
				return true;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = Get(o, i) - Get(cen, i), di = Get(d, i), h = Get(half, i);
				if (MathF.Abs(di) < 1e-9f)
				{
					if (MathF.Abs(oi) > h) return false;
					continue;
				}
				float t1 = (-h - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0) return false;
			t = tmin;
			n = Axis(axis, Get(d, axis) > 0 ? -1 : 1);
			return true;
		}

		static float Get(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		static Vector3 Axis(int i, float s)
		{
			return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0);
		}
	}
}
