// Part of the stand-in of the Unity engine: UnityEngine.Rect, Ray and Bounds.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) : this() { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public Vector2 position { get { return new Vector2(x, y); } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
		/// <summary>
		/// The edges are sorted here, so Rect(10, 0, -4, 5) has xMin 6 and xMax 10 and Contains
		/// finds points inside it. In Unity, xMin is x itself and xMax is x + width, so that rect
		/// contains no point unless inverse rects are allowed.
		/// </summary>
		public float xMin { get { return Math.Min(x, x + width); } }
		public float yMin { get { return Math.Min(y, y + height); } }
		public float xMax { get { return Math.Max(x, x + width); } }
		public float yMax { get { return Math.Max(y, y + height); } }

		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public bool Contains(Vector3 p) { return Contains(new Vector2(p.x, p.y)); }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Ray
	{
		Vector3 o, d;

		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }
		public Vector3 GetPoint(float distance) { return o + d * distance; }
		public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
	}

	public struct Bounds
	{
		Vector3 c, e;

		public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }
		public Vector3 center { get { return c; } set { c = value; } }
		public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
		public Vector3 extents { get { return e; } set { e = value; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }
		public void Encapsulate(Bounds b) { Vector3 mn = Vector3.Min(min, b.min), mx = Vector3.Max(max, b.max); e = (mx - mn) * 0.5f; c = mn + e; }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.y >= a.y && p.z >= a.z && p.x <= b.x && p.y <= b.y && p.z <= b.z;
		}
		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			return a.x <= ob.x && b.x >= oa.x && a.y <= ob.y && b.y >= oa.y && a.z <= ob.z && b.z >= oa.z;
		}
		public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }
		public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }
		public bool IntersectRay(Ray ray) { float d; return IntersectRay(ray, out d); }
		/// <summary>Slab test; distance is 0 when the origin is inside.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			int axis;
			float far;
			bool hit = Slab(ray.origin, ray.direction, out distance, out far, out axis);
			if (hit && distance < 0f) distance = 0f;
			return hit && far >= 0f;
		}
		/// <summary>Slab test of the line origin + t*dir: entry and exit t, and the axis of the entry face (-1 if none).</summary>
		internal bool Slab(Vector3 o, Vector3 d, out float near, out float far, out int axis)
		{
			near = float.NegativeInfinity; far = float.PositiveInfinity; axis = -1;
			Vector3 a = min, b = max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-12f)
				{
					if (o[i] < a[i] || o[i] > b[i]) return false;
					continue;
				}
				float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			return true;
		}
		public override string ToString() { return "Center: " + c + ", Extents: " + e; }
	}
}
