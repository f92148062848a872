// Stand-in for Unity's Input (UnityEngine), written for ChibiTown's scripts: the host sets it through Runtime.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input is read only from what the host set, starting at the next Apply; only button 0 is
	/// tracked, so other mouse buttons always read false, unlike Unity.
	/// </summary>
	public static class Input
	{
		static bool held, was_held, next_held;
		static Vector3 next_mouse;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> next_keys = new HashSet<KeyCode>();
		internal static Touch[] next_touches = new Touch[0];

		public static bool simulateMouseWithTouches { get; set; } = true;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !was_held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && was_held; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void SetMouse(Vector3 position, bool button_held)
		{
			next_mouse = position;
			next_held = button_held;
		}

		// Start of a frame: what the host set becomes this frame's input; touches and keys last one frame.
		internal static void Apply()
		{
			touches = next_touches;
			next_touches = new Touch[0];
			if (simulateMouseWithTouches && touches.Length > 0)
				SetMouse(touches[0].position, touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
			was_held = held;
			held = next_held;
			mousePosition = next_mouse;
			keys.Clear();
			keys.UnionWith(next_keys);
			next_keys.Clear();
		}

		internal static void Clear()
		{
			held = was_held = next_held = false;
			mousePosition = next_mouse = Vector3.zero;
			keys.Clear();
			next_keys.Clear();
			touches = next_touches = new Touch[0];
			simulateMouseWithTouches = true;
		}
	}
}
