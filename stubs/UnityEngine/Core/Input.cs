// Stand-in for Unity's Input and Touch: the host sets the pointer and buttons, the player loop derives the edges (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static bool[] bHostButtons = new bool[3];
		internal static Vector3 v3HostMouse;
		static bool[] bHeld = new bool[3], bDown = new bool[3], bUp = new bool[3];
		static Vector3 v3Mouse, v3LastMouse;
		static List<Touch> lTouches = new List<Touch>();

		public static Vector3 mousePosition { get { return v3Mouse; } }
		public static bool GetMouseButton(int button) { return bHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return bDown[button]; }
		public static bool GetMouseButtonUp(int button) { return bUp[button]; }
		public static int touchCount { get { return lTouches.Count; } }
		public static Touch GetTouch(int index) { return lTouches[index]; }

		internal static void BeginFrame()
		{
			v3LastMouse = v3Mouse;
			v3Mouse = v3HostMouse;
			for (int i = 0; i < 3; i++)
			{
				bDown[i] = bHostButtons[i] && !bHeld[i];
				bUp[i] = !bHostButtons[i] && bHeld[i];
				bHeld[i] = bHostButtons[i];
			}
			lTouches.Clear();
			// Button 0, held or just released, becomes one touch at the pointer here, whereas in
			// Unity the mouse alone leaves touchCount at zero.
			if (!(bHeld[0] || bUp[0])) return;
			Vector2 delta = bDown[0] ? Vector2.zero : (Vector2)(v3Mouse - v3LastMouse);
			TouchPhase phase = bDown[0] ? TouchPhase.Began : bUp[0] ? TouchPhase.Ended : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
			lTouches.Add(new Touch { position = v3Mouse, phase = phase });
		}

		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) { bHostButtons[i] = bHeld[i] = bDown[i] = bUp[i] = false; }
			v3HostMouse = v3Mouse = v3LastMouse = Vector3.zero;
			lTouches.Clear();
		}
	}
}
