// Part of the stand-in of the Unity engine: Physics queries against the colliders' world boxes, and the per-frame step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public struct RaycastHit
	{
		internal Collider hitCollider;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
		public Rigidbody rigidbody { get { return hitCollider != null ? hitCollider.attachedRigidbody : null; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		/// <summary>
		/// Only these built-in layer names are known. A layer named in a Unity project's tag
		/// manager gives -1 from NameToLayer here and adds nothing to GetMask.
		/// </summary>
		static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI"; }
		public int value { get; set; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public static partial class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool queriesHitTriggers { get; set; } = true;

		static List<Collider> Live()
		{
			var list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) list.Add(c);
			return list;
		}
		internal static Collider[] Solids(Predicate<Collider> skip) { return Live().FindAll(c => !c.isTrigger && !skip(c)).ToArray(); }
		static bool Wanted(Collider c, int mask, QueryTriggerInteraction q)
		{
			if ((mask & (1 << c.gameObject.layer)) == 0) return false;
			return !c.isTrigger || q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ RaycastHit h; return Cast(origin, direction, out h, maxDistance, layerMask, queryTriggerInteraction); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(origin, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction); }

		/// <summary>Nearest box the ray enters within maxDistance; boxes holding the origin are not hit, as in Unity.</summary>
		static bool Cast(Vector3 o, Vector3 d, out RaycastHit best, float maxDistance, int mask, QueryTriggerInteraction q)
		{
			best = new RaycastHit();
			d = d.normalized;
			if (d == Vector3.zero) return false;
			foreach (Collider c in Live())
			{
				float near, far;
				int ax;
				if (!Wanted(c, mask, q) || !c.bounds.Slab(o, d, out near, out far, out ax) || ax < 0 || near < 0f || near > maxDistance) continue;
				if (best.collider != null && near >= best.distance) continue;
				Vector3 n = Vector3.zero;
				n[ax] = -Math.Sign(d[ax]);
				best = new RaycastHit { hitCollider = c, point = o + d * near, normal = n, distance = near };
			}
			return best.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Live().FindAll(c => Wanted(c, layerMask, queryTriggerInteraction) && c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}

		/// <summary>Sweeps box along motion against others, sliding along what it meets and climbing ledges up to step; cancels velocity into what it meets.</summary>
		internal static CollisionFlags Slide(ref Bounds box, Vector3 motion, Collider[] others, float step, ref Vector3 velocity, List<Collider> touched)
		{
			CollisionFlags flags = CollisionFlags.None;
			for (int i = 0; i < 4 && motion.sqrMagnitude > 1E-12f; i++)
			{
				Collider hit = null;
				Vector3 n = Vector3.zero;
				float best = 1f;
				foreach (Collider c in others)
				{
					Bounds e = c.bounds;
					e.extents += box.extents;
					float near, far;
					int ax;
					if (!e.Slab(box.center, motion, out near, out far, out ax) || ax < 0 || far <= 0f || near > best) continue;
					if (near < 0f) { if (-near * Math.Abs(motion[ax]) > 0.02f) continue; near = 0f; }
					if (hit != null && near >= best) continue;
					best = near; hit = c; n = Vector3.zero; n[ax] = -Math.Sign(motion[ax]);
				}
				box.center += motion * best;
				if (hit == null) break;
				if (touched != null) touched.Add(hit);
				motion *= 1f - best;
				float rise = hit.bounds.max.y - box.min.y;
				if (n.y > 0.5f) flags |= CollisionFlags.Below;
				else if (n.y < -0.5f) flags |= CollisionFlags.Above;
				else if (rise > -0.01f && rise <= step) { box.center += Vector3.up * (Math.Max(rise, 0f) + 0.001f); continue; }
				else flags |= CollisionFlags.Sides;
				motion -= n * Vector3.Dot(motion, n);
				if (Vector3.Dot(velocity, n) < 0f) velocity -= n * Vector3.Dot(velocity, n);
			}
			return flags;
		}

		static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Rigidbody, Collider)> contacts = new HashSet<(Rigidbody, Collider)>();
		static Physics() { EngineHost.Resetting += () => { triggerPairs.Clear(); contacts.Clear(); }; }

		/// <summary>One physics step (the core calls it once a frame): bodies move, then trigger enters and exits are sent.</summary>
		public static void Simulate(float step)
		{
			// Only OnCollisionEnter is sent. Unlike Unity, nothing sends OnCollisionStay or
			// OnCollisionExit, and the trigger pass below sends no OnTriggerStay.
			if (step <= 0f) return;
			var touching = new HashSet<(Rigidbody, Collider)>();
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
				if (rb != null && rb.gameObject.activeInHierarchy)
					foreach (Collider c in rb.Step(step))
						if (touching.Add((rb, c)) && !contacts.Contains((rb, c)))
						{
							// Both sides get the moving body's velocity after its step, where
							// Slide has already cancelled the part into the contact. Unity gives
							// the two bodies' relative velocity at impact.
							Send(rb.gameObject, "OnCollisionEnter", new Collision(c, rb.velocity));
							if (c.Live) Send(c.gameObject, "OnCollisionEnter", new Collision(rb.GetComponentInChildren<Collider>(), rb.velocity));
						}
			contacts = touching;

			List<Collider> all = Live();
			Bounds[] boxes = all.ConvertAll(c => c.bounds).ToArray();
			Rigidbody[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (bodies[i] == null && bodies[j] == null && !(a is CharacterController) && !(b is CharacterController) || !boxes[i].Intersects(boxes[j])) continue;
					now.Add((a, b));
					if (!triggerPairs.Contains((a, b)) && !triggerPairs.Contains((b, a))) Pair("OnTriggerEnter", a, b);
				}
			foreach (var p in triggerPairs)
				if (!now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && p.Item1.Live && p.Item2.Live) Pair("OnTriggerExit", p.Item1, p.Item2);
			triggerPairs = now;
		}
		static void Pair(string message, Collider a, Collider b)
		{
			if (a.Live && b.Live) Send(a.gameObject, message, b);
			if (a.Live && b.Live) Send(b.gameObject, message, a);
		}
		static void Send(GameObject go, string message, object arg)
		{
			if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
