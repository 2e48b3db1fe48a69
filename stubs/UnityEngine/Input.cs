// Stand-in for Unity's UnityEngine.Input, KeyCode and Camera: a click or key from the host lasts one frame; the camera maps screen to world 1:1.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3? pendingClick;
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouseDown;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseDown; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return 0; } }

		internal static void BeginFrame()
		{
			if (pendingClick.HasValue) { mouseDown = true; mousePosition = pendingClick.Value; pendingClick = null; }
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}
		internal static void EndFrame() { mouseDown = false; keys.Clear(); }
		internal static void Reset() { pendingClick = null; pendingKeys.Clear(); EndFrame(); mousePosition = Vector3.zero; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;
		/// <summary>There is always a main camera, with no object in the scene.</summary>
		public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
	}
}
