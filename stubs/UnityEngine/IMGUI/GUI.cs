// Part of the stand-in of the Unity engine: IMGUI (GUI, GUIUtility). Nothing is drawn: each OnGUI pass records the
// labels, boxes, window titles, buttons, sliders and textures drawn, for the host; a button the host pressed returns
// true in the next pass, and a slider the host slid returns its new value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin skinNow;
		static readonly List<string> labelsNow = new List<string>(), buttonsNow = new List<string>();
		static readonly List<string> pressQueue = new List<string>();
		static List<string> pressing = new List<string>();
		internal static List<string> lastLabels = new List<string>(), lastButtons = new List<string>();
		static readonly List<(float value, float min, float max)> slidersNow = new List<(float, float, float)>();
		static readonly List<(string picture, Rect position)> picturesNow = new List<(string, Rect)>();
		static readonly Dictionary<int, float> slideQueue = new Dictionary<int, float>();
		static Dictionary<int, float> sliding = new Dictionary<int, float>();
		internal static List<(float value, float min, float max)> lastSliders = new List<(float, float, float)>();
		internal static List<(string picture, Rect position)> lastPictures = new List<(string, Rect)>();

		static GUI()
		{
			EngineHost.Resetting += () => {
				pressQueue.Clear(); pressing.Clear(); lastLabels.Clear(); lastButtons.Clear(); skinNow = null;
				slideQueue.Clear(); sliding.Clear(); lastSliders.Clear(); lastPictures.Clear();
			};
		}

		public static GUISkin skin { get { return skinNow ?? (skinNow = new GUISkin { name = "DefaultSkin" }); } set { skinNow = value; } }
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void Label(Rect position, string text) => Record(labelsNow, text, null);
		public static void Label(Rect position, string text, GUIStyle style) => Record(labelsNow, text, null);
		public static void Label(Rect position, GUIContent content) => Record(labelsNow, content?.text, content?.image);
		public static void Label(Rect position, GUIContent content, GUIStyle style) => Record(labelsNow, content?.text, content?.image);
		public static void Label(Rect position, Texture image) => Record(labelsNow, null, image);
		public static void Box(Rect position, string text) => Record(labelsNow, text, null);
		public static void Box(Rect position, string text, GUIStyle style) => Record(labelsNow, text, null);
		public static void Box(Rect position, GUIContent content) => Record(labelsNow, content?.text, content?.image);
		public static void Box(Rect position, Texture image) => Record(labelsNow, null, image);

		/// <summary>
		/// Position and mouse are ignored: a button returns true only when its text, or its image's
		/// name, matches a label the host pressed, and the first match uses that press up; in Unity
		/// a click inside position does it.
		/// </summary>
		public static bool Button(Rect position, string text) => Pressed(text, null);
		public static bool Button(Rect position, string text, GUIStyle style) => Pressed(text, null);
		public static bool Button(Rect position, GUIContent content) => Pressed(content?.text, content?.image);
		public static bool Button(Rect position, GUIContent content, GUIStyle style) => Pressed(content?.text, content?.image);
		public static bool Button(Rect position, Texture image) => Pressed(null, image);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Pressed(null, image);

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => Window(id, clientRect, func, new GUIContent(text));
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) => Window(id, clientRect, func, new GUIContent(text));
		/// <summary>
		/// The window function runs at once, inside the caller's pass, and the rectangle comes back
		/// unchanged, so a window never moves; Unity calls window functions after the rest of the
		/// pass and returns the rectangle as dragged.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
		{
			Record(labelsNow, content?.text, content?.image);
			func?.Invoke(id);
			return clientRect;
		}

		public static void DrawTexture(Rect position, Texture image) { if (image != null) picturesNow.Add((image.name, position)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			// Only a host slide for this slider's place in drawing order (from 1) changes the
			// value; mouse drags, which move it in Unity, are not read.
			if (enabled && sliding.TryGetValue(slidersNow.Count + 1, out float to))
				value = Mathf.Clamp(to, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
			slidersNow.Add((value, leftValue, rightValue));
			return value;
		}

		static void Record(List<string> list, string text, Texture image)
		{
			string s = string.IsNullOrEmpty(text) ? image?.name : text;
			if (!string.IsNullOrEmpty(s)) list.Add(s);
		}
		static bool Pressed(string text, Texture image)
		{
			Record(buttonsNow, text, image);
			if (!enabled || pressing.Count == 0) return false;
			string s = (string.IsNullOrEmpty(text) ? image?.name : text)?.Trim() ?? "";
			int i = pressing.FindIndex(p => string.Equals(p, s, StringComparison.OrdinalIgnoreCase));
			if (i < 0) return false;
			pressing.RemoveAt(i);
			return true;
		}

		internal static void HostPress(string label) => pressQueue.Add((label ?? "").Trim());
		internal static void HostSlide(int n, float value) => slideQueue[n] = value;

		// Called by the core around the OnGUI pass of each frame.
		internal static void BeginFrame()
		{
			labelsNow.Clear(); buttonsNow.Clear(); slidersNow.Clear(); picturesNow.Clear();
			pressing = new List<string>(pressQueue);
			pressQueue.Clear();
			sliding = new Dictionary<int, float>(slideQueue);
			slideQueue.Clear();
			matrix = Matrix4x4.identity;
			color = backgroundColor = contentColor = Color.white;
			enabled = true; depth = 0;
		}
		internal static void EndFrame()
		{
			lastLabels = new List<string>(labelsNow);
			lastButtons = new List<string>(buttonsNow);
			lastSliders = new List<(float, float, float)>(slidersNow);
			lastPictures = new List<(string, Rect)>(picturesNow);
			foreach (string p in pressing) Debug.LogWarning("IMGUI button \"" + p + "\" was not drawn in this frame");
			foreach (int n in sliding.Keys) if (n > slidersNow.Count) Debug.LogWarning("IMGUI slider " + n + " was not drawn in this frame");
			pressing.Clear();
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Matrix4x4 m = Matrix4x4.identity;
			m.m00 = scale.x; m.m11 = scale.y;
			m.m03 = pivotPoint.x * (1f - scale.x); m.m13 = pivotPoint.y * (1f - scale.y);
			GUI.matrix = m * GUI.matrix;
		}
	}
}
