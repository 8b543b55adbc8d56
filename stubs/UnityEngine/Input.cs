// Stand-in for Unity's Input (engine stand-in: keys and touches set by Engine.PressKey/TouchAt hold for one frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Tab = 9, Escape = 27, Space = 32, B = 98, H = 104
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static bool pendingTouch, touch;
		static Vector3 pendingPosition, position;

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Reports the pressed keys just as GetKeyDown does; Unity gives true only in the frame a
		/// key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && touch;
		public static Vector3 mousePosition => position;
		public static bool anyKeyDown => keys.Count > 0 || touch;
		public static bool multiTouchEnabled { get; set; } = true;

		internal static void Press(KeyCode key) => pendingKeys.Add(key);
		internal static void Touch(Vector3 at) { pendingTouch = true; pendingPosition = at; }

		internal static void BeginFrame()
		{
			keys.Clear();
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			touch = pendingTouch;
			if (touch) position = pendingPosition;
			pendingTouch = false;
		}

		internal static void EndFrame() { keys.Clear(); touch = false; }
		internal static void Clear() { pendingKeys.Clear(); keys.Clear(); touch = pendingTouch = false; position = Vector3.zero; }
	}
}
