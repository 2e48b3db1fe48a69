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
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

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
		Escape
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;
		/// <summary>There is always a main camera, with no object in the scene.</summary>
		public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}
}
