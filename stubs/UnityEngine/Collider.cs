// Part of the Unity engine stand-in: colliders are axis-aligned boxes and spheres (rotation ignored), see Physics.cs.
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public float bounciness;

		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal PhysicMaterial mat;
		bool mInstanced;

		// The material as the editor assigns it.
		public PhysicMaterial sharedMaterial { get { return mat; } set { mat = value; mInstanced = false; } }

		// As in Unity, reading material gives this collider its own copy, named "<name> (Instance)" ("Default
		// (Instance)" without one); a material set here is its own already.
		public PhysicMaterial material
		{
			get
			{
				if (!mInstanced)
					mat = new PhysicMaterial((mat == null ? "Default" : mat.name) + " (Instance)") { bounciness = mat == null ? 0 : mat.bounciness };
				mInstanced = true;
				return mat;
			}
			set { mat = value; mInstanced = true; }
		}

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent(typeof(Rigidbody)) as Rigidbody;
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// World shape: centre, half extents of the box, and radius (negative for a box).
		internal virtual void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			c = transform.position; half = Vector3.zero; r = -1;
		}

		internal Vector3 World(Vector3 local)
		{
			Vector3 s = transform.lossyScale;
			return transform.position + new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
		}

		// A size scaled by lossyScale, made positive.
		internal Vector3 Scaled(Vector3 v)
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(System.MathF.Abs(v.x * s.x), System.MathF.Abs(v.y * s.y), System.MathF.Abs(v.z * s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			c = World(center); half = Scaled(size) * 0.5f; r = -1;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			Vector3 s = Scaled(new Vector3(1, 1, 1));
			c = World(center); r = radius * System.MathF.Max(s.x, System.MathF.Max(s.y, s.z));
			half = new Vector3(r, r, r);
		}
	}

	// Treated as a box of 2r x height x 2r along its direction (0 x, 1 y, 2 z).
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public int direction = 1;

		internal override void Shape(out Vector3 c, out Vector3 half, out float r)
		{
			float h = System.MathF.Max(height * 0.5f, radius);
			c = World(center); r = -1;
			half = Scaled(new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius));
		}
	}
}
