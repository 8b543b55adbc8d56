using UnityEngine;

public class SDGameFail : MonoBehaviour {

	void Start () {
	}

	/// <summary>
	/// The loading animation name is cleared before the scene load so it uses no pre-animation.
	/// </summary>
	public void homeBtnTapped()
	{
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;

		SLLoadingSceneController.LoadScene ("HomeScene");

		PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;

	}

	public void replayBtnTapped()
	{
		// Restarts the run from its starting stage rather than the stage just lost.
		SDGameManager.Instance.currentLevel = SDGameManager.Instance.startLevel;
		SDGameManager.Instance.isGameFinished = false;

		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;

		SLLoadingSceneController.LoadScene ("GameScene");
	}

}
