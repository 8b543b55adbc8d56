using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through here. loadingScenePreAnimationName names the animation to play before
/// the next scene shows; callers clear it for a plain change. The old scene's panels leave the back
/// key's stack.
/// </summary>
public static class SLLoadingSceneController
{
	public static string loadingScenePreAnimationName = string.Empty;

	public static void LoadScene(string sceneName)
	{
		PersistentSingleton<RTAndroidBackController>.Instance.clearStack();
		SceneManager.LoadScene(sceneName);
	}
}
