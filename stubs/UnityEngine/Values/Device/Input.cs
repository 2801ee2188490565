// Engine stand-in: UnityEngine.Input; no input device here: it reports what the host or a test sets (written from the project's callers).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static Touch[] s_Touches = new Touch[0];
		private static readonly HashSet<int> s_MouseHeld = new HashSet<int>();
		private static readonly HashSet<int> s_MouseDown = new HashSet<int>();
		private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; private set; }

		public static int touchCount => s_Touches.Length;
		public static Touch[] touches => (Touch[])s_Touches.Clone();
		public static Touch GetTouch(int index) => s_Touches[index];

		public static bool GetMouseButton(int button) => s_MouseHeld.Contains(button);
		public static bool GetMouseButtonDown(int button) => s_MouseDown.Contains(button);
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		public static bool anyKeyDown => s_KeysDown.Count > 0 || s_MouseDown.Count > 0;

		// Stand-in hooks for the host or a test: the touches of this frame (none by default).
		public static void SetTouches(params Touch[] touches) => s_Touches = touches ?? new Touch[0];

		// Stand-in hook: the pointer position and whether a mouse button is held; pressing counts as "down" this frame.
		public static void SetMouse(Vector3 position, int button, bool held)
		{
			mousePosition = position;
			if (held && s_MouseHeld.Add(button))
				s_MouseDown.Add(button);
			else if (!held)
				s_MouseHeld.Remove(button);
		}

		// Stand-in hook: a key pressed this frame.
		public static void PressKey(KeyCode key) => s_KeysDown.Add(key);

		// Called by the frame loop at the end of each frame: "down" lasts one frame.
		internal static void EndFrame()
		{
			s_MouseDown.Clear();
			s_KeysDown.Clear();
		}
	}
}
