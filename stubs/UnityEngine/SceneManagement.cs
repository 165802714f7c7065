// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes load by name at the next frames
// through the builders the host registered, raising sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene("", -1);
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(sceneName, op);
			return op;
		}

		internal static void SetActive(Scene scene)
		{
			active = scene;
			sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
		}

		internal static void Reset() { active = new Scene("", -1); sceneLoaded = null; }
	}
}
