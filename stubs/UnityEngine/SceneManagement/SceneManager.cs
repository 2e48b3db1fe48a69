// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager and Scene: scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		/// <summary>The top objects, kept ones included, in hierarchy order.</summary>
		public GameObject[] GetRootGameObjects() { return Engine.roots.ToArray(); }
	}

	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static Scene active = new Scene { name = "" };
		static string pending;

		/// <summary>Build index = registration order; registering a name again replaces its builder.</summary>
		public static void Register(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.name == name);
			if (i >= 0) scenes[i] = (name, build); else scenes.Add((name, build));
		}

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count ? scenes[sceneBuildIndex].name : "#" + sceneBuildIndex);
		}

		/// <summary>During a frame the load happens at its end; outside a frame at once.</summary>
		public static void LoadScene(string sceneName)
		{
			if (Engine.inStep) pending = sceneName;
			else Load(sceneName);
		}

		internal static void RunPendingLoad()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			Load(name);
		}

		static void Load(string name)
		{
			int i = scenes.FindIndex(s => s.name == name);
			Engine.ClearScene();
			active = new Scene { name = name };
			if (i < 0) { Debug.Log("Scene '" + name + "' is not registered: the scene is empty"); return; }
			Engine.Build(scenes[i].build);
		}

		internal static void ResetState() { pending = null; active = new Scene { name = "" }; }
	}
}
