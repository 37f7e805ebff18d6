// Part of the stand-in of the Unity engine: Camera (a perspective camera over the 1280x720 screen; draws nothing).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.enabled) return c;
				return null;
			}
		}

		/// <summary>
		/// This is fixed by the 1280x720 screen (1280/720 ≈ 1.78) and is read-only, whereas Unity's
		/// Camera.aspect can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// A point in camera space at distance z along the view, from viewport coordinates (0..1).
		Vector3 ViewToLocal(float vx, float vy, float z)
		{
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((vx * 2f - 1f) * h * aspect * z, (vy * 2f - 1f) * h * z, z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 dir = transform.rotation * ViewToLocal(position.x, position.y, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return transform.position + transform.rotation * ViewToLocal(position.x, position.y, position.z); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (p.z == 0f) return new Vector3(0.5f, 0.5f, 0f);
			return new Vector3(p.x / (p.z * h * aspect) * 0.5f + 0.5f, p.y / (p.z * h) * 0.5f + 0.5f, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
