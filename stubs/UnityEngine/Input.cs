// Stand-in for the Unity engine: UnityEngine.Input (state set by Host: Tap, Drag, Key, MouseDown, MouseUp).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> s_KeyDown = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> s_KeyUp = new Dictionary<KeyCode, int>();
		static readonly bool[] s_Mouse = new bool[3];
		static readonly int[] s_MouseDown = { -1, -1, -1 };
		static readonly int[] s_MouseUp = { -1, -1, -1 };
		internal static readonly List<Touch> s_Touches = new List<Touch>();

		/// <summary>
		/// Unity's mousePosition follows the real pointer. Here it holds whatever internal code
		/// last set, and Reset puts it back to zero.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return s_KeyDown.TryGetValue(key, out int f) && f == Time.frameCount; }

		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button] == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button] == Time.frameCount; }

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		// Presses and releases take effect on the next frame.
		internal static void SetKey(KeyCode key, bool down)
		{
			if (down) { s_Keys.Add(key); s_KeyDown[key] = Time.frameCount + 1; }
			else { s_Keys.Remove(key); s_KeyUp[key] = Time.frameCount + 1; }
		}

		internal static void SetMouse(int button, bool down)
		{
			s_Mouse[button] = down;
			if (down) s_MouseDown[button] = Time.frameCount + 1;
			else s_MouseUp[button] = Time.frameCount + 1;
		}

		internal static void Reset()
		{
			s_Keys.Clear();
			s_KeyDown.Clear();
			s_KeyUp.Clear();
			for (int i = 0; i < 3; i++) { s_Mouse[i] = false; s_MouseDown[i] = -1; s_MouseUp[i] = -1; }
			s_Touches.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
