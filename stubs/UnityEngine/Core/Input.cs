// Stand-in for Unity's Input: keys, mouse, touches and axes as the input file (--input) sets them frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<string> s_held = new HashSet<string>();
		internal static readonly HashSet<string> s_down = new HashSet<string>();
		internal static readonly HashSet<string> s_up = new HashSet<string>();
		internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		internal static readonly List<Touch> s_touches = new List<Touch>();
		internal static Vector3 s_mouse;
		internal static string s_typed = "";   // this frame's typed text: `type TEXT` events, "\n" for Return

		internal static void Reset()
		{
			s_held.Clear(); s_down.Clear(); s_up.Clear(); s_axes.Clear(); s_touches.Clear(); s_mouse = Vector3.zero; s_typed = "";
			deviceOrientation = DeviceOrientation.Unknown;
		}
		// called by the frame loop before the frame's events are applied
		internal static void NewFrame()
		{
			s_down.Clear(); s_up.Clear(); s_typed = "";
			for (int i = s_touches.Count - 1; i >= 0; i--)
			{
				var t = s_touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) s_touches.RemoveAt(i);
				else if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; s_touches[i] = t; }
			}
		}
		internal static string Norm(string key)
		{
			var k = key.Replace(" ", "").ToLowerInvariant();
			switch (k)
			{
				case "enter": return "keypadenter";
				case "rightctrl": return "rightcontrol";
				case "leftctrl": return "leftcontrol";
				case "esc": return "escape";
				case "mouse0": case "mouse1": case "mouse2": return k;
			}
			if (k.StartsWith("[") && k.EndsWith("]")) return "keypad" + k.Substring(1, k.Length - 2);
			return k;
		}
		internal static void SetKey(string key, bool down)
		{
			var k = Norm(key);
			if (down) { if (s_held.Add(k)) s_down.Add(k); if (k == "return") s_typed += "\n"; }
			else if (s_held.Remove(k)) s_up.Add(k);
		}
		internal static void SetTouch(int id, Vector2 pos, TouchPhase phase)
		{
			int i = s_touches.FindIndex(t => t.fingerId == id);
			var touch = i >= 0 ? s_touches[i] : new Touch { fingerId = id, position = pos };
			touch.deltaPosition = pos - touch.position;
			touch.position = pos; touch.phase = phase; touch.deltaTime = Time.unscaledDeltaTime;
			if (i >= 0) s_touches[i] = touch; else s_touches.Add(touch);
		}

		public static bool GetKey(KeyCode key) { return s_held.Contains(Norm(key.ToString())); }
		public static bool GetKey(string name) { return s_held.Contains(Norm(name)); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(Norm(key.ToString())); }
		public static bool GetKeyDown(string name) { return s_down.Contains(Norm(name)); }
		public static bool GetMouseButton(int button) { return s_held.Contains("mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return s_down.Contains("mouse" + button); }
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static string inputString { get { return s_typed; } }
		public static Vector3 mousePosition { get { return s_mouse; } }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static string[] GetJoystickNames() { return new string[0]; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	// the key codes the project names (the input file names keys as text: any KeyCode or Input name)
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, F = 102, H = 104, M = 109,
		KeypadEnter = 271, RightControl = 305, Menu = 319, Mouse0 = 323, Mouse2 = 325,
		JoystickButton7 = 337, JoystickButton15 = 345,
	}
}
