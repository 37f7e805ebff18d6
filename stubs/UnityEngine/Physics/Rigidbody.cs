// Part of the stand-in of the Unity engine: Rigidbody (velocity, gravity, forces) and Collision.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }

	public class Collision
	{
		internal Collision(Collider c, Vector3 v) { collider = c; relativeVelocity = v; }
		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		Vector3 force, torque;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force += f;
			else if (mode == ForceMode.Acceleration) force += f * mass;
			else velocity += mode == ForceMode.Impulse ? f / mass : f;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			// Angular changes are scaled by mass, here and in Step, not by an inertia tensor as in
			// Unity.
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) torque += mode == ForceMode.Force ? t : t * mass;
			else angularVelocity += mode == ForceMode.Impulse ? t / mass : t;
		}
		public void AddForceAtPosition(Vector3 f, Vector3 pos, ForceMode mode = ForceMode.Force)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(pos - transform.position, f), mode);
		}
		/// <summary>Pushes away from the explosion, fading to nothing at radius; upwardsModifier lowers the explosion point.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Collider c = GetComponentInChildren<Collider>();
			Vector3 near = c != null ? c.ClosestPointOnBounds(explosionPosition) : transform.position;
			float dist = Vector3.Distance(near, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius) return;
			Vector3 dir = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			float fade = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce(dir * explosionForce * fade, mode);
		}

		/// <summary>One step: forces and gravity change the velocity, the body moves and stops on solid colliders; returns those it touched.</summary>
		internal List<Collider> Step(float dt)
		{
			var touched = new List<Collider>();
			if (isKinematic) { force = torque = Vector3.zero; return touched; }
			Vector3 v = velocity + (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity = freezeRotation ? Vector3.zero : (angularVelocity + torque / mass * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			force = torque = Vector3.zero;
			if (angularVelocity.sqrMagnitude > 1E-08f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			var own = new List<Collider>();
			foreach (Collider c in GetComponentsInChildren<Collider>()) if (c.enabled && !c.isTrigger && c.attachedRigidbody == this) own.Add(c);
			if (own.Count == 0) { velocity = v; transform.position += v * dt; return touched; }
			Bounds box = own[0].bounds;
			foreach (Collider c in own) box.Encapsulate(c.bounds);
			Vector3 start = box.center;
			// Other bodies' colliders act as fixed walls, so nothing gets pushed. In Unity,
			// colliding bodies exchange momentum.
			CollisionFlags flags = Physics.Slide(ref box, v * dt, Physics.Solids(c => c.attachedRigidbody == this), 0.02f, ref v, touched);
			if ((flags & CollisionFlags.Below) != 0)
			{
				Vector3 flat = new Vector3(v.x, 0f, v.z);
				float slow = 0.6f * Physics.gravity.magnitude * dt;
				v = new Vector3(0f, v.y, 0f) + (flat.magnitude > slow ? flat - flat.normalized * slow : Vector3.zero);
			}
			velocity = v;
			transform.position += box.center - start;
			return touched;
		}
	}
}
