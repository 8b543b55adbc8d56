// Stand-in for Unity's UnityEngine.SceneManagement (engine stand-in: scenes are the builders registered with Engine.RegisterScene).
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
	}
}
