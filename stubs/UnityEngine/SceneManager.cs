// Stand-in for Unity's UnityEngine.SceneManagement (engine stand-in: scenes are the builders registered with Engine.RegisterScene).
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded => !string.IsNullOrEmpty(name);
		public bool IsValid() => isLoaded;
		public int buildIndex => -1;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneAsync(sceneName);
	}
}
