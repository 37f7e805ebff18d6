// Part of the stand-in of the Unity engine: the host's side of Input. Everything set here takes effect at the start
// of the next frame (Input.NewFrame). Names are key names ("Space", "W", "left ctrl", "Mouse0", "Escape") or button
// names ("Fire1", "Jump", "Run", ...; a button name holds its first key); case and spaces don't matter.
using System;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Holds a key or button down from the next frame until ReleaseKey.</summary>
		public static void HoldKey(string name) => Input.HostHold(name);
		/// <summary>Lets a held key or button up from the next frame.</summary>
		public static void ReleaseKey(string name) => Input.HostRelease(name);
		/// <summary>Holds a key or button down during the next frame only (down then up).</summary>
		public static void PressKey(string name) => Input.HostPress(name);
		/// <summary>Sets an axis ("Horizontal", "Vertical", "Mouse X", "Mouse Y"...) until set again; it overrides the keys.</summary>
		public static void SetAxis(string name, float value) => Input.HostAxis(name, value);
		/// <summary>Puts a touch of finger fingerId at pixel (x, y) in the next frame only.</summary>
		public static void AddTouch(int fingerId, TouchPhase phase, float x, float y) => Input.HostTouch(fingerId, phase, x, y);
		/// <summary>Same, with the phase named ("Began", "Moved", "Stationary", "Ended", "Canceled"; any case).</summary>
		public static void AddTouch(int fingerId, string phase, float x, float y) =>
			Input.HostTouch(fingerId, (TouchPhase)Enum.Parse(typeof(TouchPhase), phase, true), x, y);
		/// <summary>Moves the mouse to pixel (x, y) from the next frame.</summary>
		public static void SetMousePosition(float x, float y) => Input.HostMouse(x, y);
	}
}
