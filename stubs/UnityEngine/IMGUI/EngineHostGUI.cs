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
	}
}
