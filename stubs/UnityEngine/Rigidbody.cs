// Part of the Unity engine stand-in: the body that Physics.Simulate moves.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1;
		public bool useGravity = true;
		bool kinematic;

		// As in Unity, a body made kinematic loses its velocity and angular velocity.
		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				if (value)
					velocity = angularVelocity = Vector3.zero;
				kinematic = value;
			}
		}

		// Accumulated until the next physics step: acceleration and instant velocity change.
		internal Vector3 accel, deltaV, angAccel, deltaW;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		// Forces on a kinematic body do nothing, as in Unity.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) Add(ref accel, ref deltaV, force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (!isKinematic) Add(ref angAccel, ref deltaW, torque, mode);
		}

		void Add(ref Vector3 acc, ref Vector3 dv, Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: acc += f * (1 / mass); break;
				case ForceMode.Acceleration: acc += f; break;
				case ForceMode.Impulse: dv += f * (1 / mass); break;
				default: dv += f; break;
			}
		}
	}
}
