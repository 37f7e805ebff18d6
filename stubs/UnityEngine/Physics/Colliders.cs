// Part of the stand-in of the Unity engine: colliders and the CharacterController, as boxes aligned with the world axes.
using System;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		internal override bool IsEnabled { get { return enabledField; } }
		public bool isTrigger { get; set; }

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal bool Live { get { return this != null && enabledField && gameObject.activeInHierarchy; } }

		/// <summary>World box around the local box (center, size) turned and scaled by the transform.</summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Quaternion r = t.rotation;
				Vector3 s = t.lossyScale, h = Vector3.Scale(LocalSize * 0.5f, s), ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = Vector3.zero; axis[i] = h[i];
					Vector3 a = r * axis;
					ext += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
				}
				return new Bounds(t.position + r * Vector3.Scale(LocalCenter, s), ext * 2f);
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// The sphere becomes a cube of side 2·radius, stretched on each axis by its own scale.
		/// Unity keeps a true sphere and scales the radius by the largest axis.
		/// </summary>
		internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>0 = X, 1 = Y, 2 = Z.</summary>
		public int direction { get; set; } = 1;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { Vector3 s = Vector3.one * (radius * 2f); s[direction] = Math.Max(height, radius * 2f); return s; } }
	}


	public class CharacterController : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>
		/// No shown code reads slopeLimit. Unity's CharacterController stops on slopes steeper than
		/// this limit.
		/// </summary>
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		float fallSpeed;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }

		/// <summary>Moves by motion, stopped by the solid colliders (its own hierarchy aside), sliding along them and climbing steps up to stepOffset.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			if (!Live) { Debug.LogError("CharacterController.Move called on inactive controller"); return flags; }
			Bounds box = bounds;
			Vector3 start = box.center, v = Vector3.zero;
			flags = Physics.Slide(ref box, motion, Physics.Solids(c => c.transform.IsChildOf(transform)), stepOffset, ref v, null);
			Vector3 moved = box.center - start;
			transform.position += moved;
			velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}

		/// <summary>Moves by speed (its y ignored) per second with gravity added.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			fallSpeed = (isGrounded ? 0f : fallSpeed) + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}
}
