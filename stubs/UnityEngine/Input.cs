// Stands in for the Unity engine: Input. A key that the player delivers (Engine.PressKey) is down (and up) for one frame;
// there is no mouse or touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Frame = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return s_Frame.Contains(key); }
		/// <summary>
		/// GetKeyUp is true in the same frame as GetKeyDown here, while Unity reports the release
		/// in a later frame than the press.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return s_Frame.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Frame.Contains(key); }
		public static bool anyKeyDown { get { return s_Frame.Count > 0; } }
		public static bool anyKey { get { return s_Frame.Count > 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static int touchCount { get { return 0; } }

		internal static void Press(KeyCode key)
		{
			lock (s_Pending)
				s_Pending.Add(key);
		}

		internal static void BeginFrame()
		{
			s_Frame.Clear();
			lock (s_Pending)
			{
				s_Frame.UnionWith(s_Pending);
				s_Pending.Clear();
			}
		}

		internal static void Clear()
		{
			s_Frame.Clear();
			lock (s_Pending)
				s_Pending.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		End = 279,
		F1 = 282,
		LeftShift = 304,
		LeftControl = 306,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
	}
}
