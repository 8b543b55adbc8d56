using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through here. loadingScenePreAnimationName names the animation to play before
/// the next scene shows; callers clear it for a plain change.
/// </summary>
public static class SLLoadingSceneController
{
	public static string loadingScenePreAnimationName = string.Empty;

	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
