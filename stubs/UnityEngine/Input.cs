// Stand-in for Unity's Input (engine stand-in: keys and touches set by Engine.PressKey/TouchAt hold for one frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static bool pendingTouch, touch;
		static Vector3 pendingPosition, position;

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && touch;
		public static bool GetMouseButton(int button) => button == 0 && touch;
		public static bool GetMouseButtonUp(int button) => button == 0 && touch;
		public static Vector3 mousePosition => position;
		public static bool anyKeyDown => keys.Count > 0 || touch;
		public static bool anyKey => anyKeyDown;
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount => touch ? 1 : 0;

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
