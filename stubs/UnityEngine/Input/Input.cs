// Part of the stand-in of the Unity engine: Input, Touch and TouchPhase. The host sets keys, buttons, axes,
// touches and the mouse (EngineHostInput.cs); Input.NewFrame applies them at the start of each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// Unity's default Input Manager buttons (but Fire1 without left ctrl, on which this game crouches), plus the buttons
		// this game's project defines; the first key is the one the host holds when it names the button.
		static readonly Dictionary<string, string[]> buttons = new Dictionary<string, string[]> {
			{ "fire1", new[] { "mouse0" } }, { "fire2", new[] { "mouse1", "leftalt" } },
			{ "fire3", new[] { "mouse2", "leftshift" } }, { "jump", new[] { "space" } },
			{ "submit", new[] { "return" } }, { "cancel", new[] { "escape" } },
			{ "movefoward", new[] { "w", "uparrow" } }, { "movebackward", new[] { "s", "downarrow" } },
			{ "moveleft", new[] { "a", "leftarrow" } }, { "moveright", new[] { "d", "rightarrow" } },
			{ "run", new[] { "leftshift" } }, { "crouch", new[] { "c" } }, { "grenade", new[] { "g" } },
		};
		static readonly Dictionary<string, string> aliases = new Dictionary<string, string> {
			{ "leftctrl", "leftcontrol" }, { "rightctrl", "rightcontrol" }, { "ctrl", "leftcontrol" }, { "shift", "leftshift" },
			{ "up", "uparrow" }, { "down", "downarrow" }, { "left", "leftarrow" }, { "right", "rightarrow" },
			{ "enter", "return" }, { "esc", "escape" }, { "leftmouse", "mouse0" }, { "rightmouse", "mouse1" },
		};

		static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		static HashSet<string> cur = new HashSet<string>(), prev = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> pendingTouches = new List<Touch>();
		static readonly Dictionary<int, Vector2> lastTouch = new Dictionary<int, Vector2>();
		static Touch[] frameTouches = new Touch[0];
		static Vector3 pendingMouse, mouse;

		static Input() { EngineHost.Resetting += Clear; }

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition => mouse;
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static int touchCount => frameTouches.Length;
		public static Touch GetTouch(int index) => frameTouches[index];

		public static bool GetKey(KeyCode key) => cur.Contains(KeyName(key));
		public static bool GetKeyDown(KeyCode key) => down.Contains(KeyName(key));
		public static bool GetKeyUp(KeyCode key) => up.Contains(KeyName(key));
		public static bool GetKey(string name) => cur.Contains(Norm(name));
		public static bool GetKeyDown(string name) => down.Contains(Norm(name));
		public static bool GetKeyUp(string name) => up.Contains(Norm(name));
		public static bool GetMouseButton(int button) => cur.Contains("mouse" + button);
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
		public static bool GetMouseButtonUp(int button) => up.Contains("mouse" + button);
		public static bool GetButton(string name) => Button(cur, name);
		public static bool GetButtonDown(string name) => Button(down, name);
		public static bool GetButtonUp(string name) => Button(up, name);

		public static float GetAxis(string name)
		{
			string n = Norm(name);
			if (axes.TryGetValue(n, out float v)) return v;
			if (n == "horizontal") return Key01("d", "rightarrow") - Key01("a", "leftarrow");
			if (n == "vertical") return Key01("w", "uparrow") - Key01("s", "downarrow");
			return 0f;
		}
		public static float GetAxisRaw(string name) => GetAxis(name);

		static float Key01(string a, string b) => cur.Contains(a) || cur.Contains(b) ? 1f : 0f;
		static bool Button(HashSet<string> set, string name)
		{
			string n = Norm(name);
			return set.Contains(n) || (buttons.TryGetValue(n, out var keys) && keys.Any(set.Contains));
		}
		static string KeyName(KeyCode key) => key.ToString().ToLowerInvariant();

		// "left ctrl", "LeftControl", "Mouse 0", "1" (Alpha1), "Fire1"... to one lower-case name without spaces.
		internal static string Norm(string name)
		{
			string n = (name ?? "").ToLowerInvariant().Replace(" ", "").Replace("_", "");
			if (n.Length == 1 && char.IsDigit(n[0])) return "alpha" + n;
			return aliases.TryGetValue(n, out string a) ? a : n;
		}
		// What the host holds for a name: a button name stands for its first key, so "Fire1" also presses mouse 0.
		static string HostName(string name)
		{
			string n = Norm(name);
			return buttons.TryGetValue(n, out var keys) ? keys[0] : n;
		}

		internal static void HostHold(string name) => held.Add(HostName(name));
		internal static void HostRelease(string name) { string n = HostName(name); held.Remove(n); pressed.Remove(n); }
		internal static void HostPress(string name) => pressed.Add(HostName(name));
		internal static void HostAxis(string name, float value) => axes[Norm(name)] = value;
		internal static void HostMouse(float x, float y) => pendingMouse = new Vector3(x, y, 0f);
		internal static void HostTouch(int fingerId, TouchPhase phase, float x, float y)
		{
			pendingTouches.RemoveAll(t => t.fingerId == fingerId);
			pendingTouches.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y), tapCount = 1 });
		}

		// Called by the core at the start of each frame: what the host set becomes this frame's input.
		internal static void NewFrame()
		{
			prev = cur;
			cur = new HashSet<string>(held);
			foreach (string p in pressed.ToList()) {
				// A one-frame press right after another one of the same key first lets the key come up for a frame.
				if (prev.Contains(p) && !held.Contains(p)) continue;
				cur.Add(p);
				pressed.Remove(p);
			}
			down.Clear(); up.Clear();
			foreach (string k in cur) if (!prev.Contains(k)) down.Add(k);
			foreach (string k in prev) if (!cur.Contains(k)) up.Add(k);
			mouse = pendingMouse;
			var list = new List<Touch>();
			foreach (Touch t in pendingTouches) {
				Touch f = t;
				f.deltaTime = Time.deltaTime;
				f.deltaPosition = t.phase != TouchPhase.Began && lastTouch.TryGetValue(t.fingerId, out Vector2 last) ? t.position - last : Vector2.zero;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) lastTouch.Remove(t.fingerId);
				else lastTouch[t.fingerId] = t.position;
				list.Add(f);
			}
			pendingTouches.Clear();
			frameTouches = list.ToArray();
		}

		static void Clear()
		{
			held.Clear(); pressed.Clear(); cur.Clear(); prev.Clear(); down.Clear(); up.Clear(); axes.Clear();
			pendingTouches.Clear(); lastTouch.Clear(); frameTouches = new Touch[0];
			pendingMouse = mouse = Vector3.zero;
		}
	}
}
