// Part of the stand-in of the Unity engine: the host's side of IMGUI.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Texts of the labels, boxes and window titles IMGUI drew in the last frame (a texture's name when there was no text).</summary>
		public static List<string> GuiLabels() => new List<string>(GUI.lastLabels);
		/// <summary>Texts of the IMGUI buttons drawn in the last frame (a texture's name when there was no text).</summary>
		public static List<string> GuiButtons() => new List<string>(GUI.lastButtons);
		/// <summary>The first IMGUI button drawn with this label (case and outer spaces ignored) in the next frame returns true.</summary>
		public static void PressGuiButton(string label) => GUI.HostPress(label);
		/// <summary>The IMGUI sliders drawn in the last frame, in drawing order: the value each returned and its range.</summary>
		public static List<(float value, float min, float max)> GuiSliders() => new List<(float, float, float)>(GUI.lastSliders);
		/// <summary>The nth IMGUI slider (from 1) drawn in the next frame returns this value (clamped to its range), as a drag does.</summary>
		public static void SlideGuiSlider(int n, float value) => GUI.HostSlide(n, value);
		/// <summary>The textures GUI.DrawTexture drew in the last frame (by name) and their rectangles (IMGUI coordinates).</summary>
		public static List<(string picture, Rect position)> GuiPictures() => new List<(string, Rect)>(GUI.lastPictures);
	}
}
