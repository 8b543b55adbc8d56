/*
 * Button handlers for the fail screen: return home, or restart the run from its starting level.
 */
using UnityEngine;

public class SDGameFail : MonoBehaviour {

	void Start () {
	}

	public void homeBtnTapped()
	{
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;

		SLLoadingSceneController.LoadScene ("HomeScene");

		// The flag on the persistent game manager is set after the home scene load is requested.
		PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;

	}

	public void replayBtnTapped()
	{
		// The replay starts over from startLevel, not from the level that was failed.
		SDGameManager.Instance.currentLevel = SDGameManager.Instance.startLevel;
		SDGameManager.Instance.isGameFinished = false;
		// The new run's coins, drops and free coins count from here, as at a level tap.
		SDGameManager.Instance.gameStartGoldNum = SDDataManager.Instance.GetCoin();
		SDGameManager.Instance.dropMaterials = new int[SDConstants.materialTypeNum];
		SDGameManager.Instance.freeCoinGetTimes = 0;

		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;

		SLLoadingSceneController.LoadScene ("GameScene");
	}

}
