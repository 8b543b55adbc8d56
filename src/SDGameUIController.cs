using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle UI buttons: auto battle (SDDataManager.settingData.isAutoBattle, read each turn by
/// SDBattleManager) and the 3x speed, which needs the speed mode bought (settingData) to turn on.
/// </summary>
public class SDGameUIController : MonoBehaviour
{
	public Text autoBattleText;
	public Text speedText;

	void Start()
	{
		refreshAutoBattleBtn();
		refreshSpeedBtn();
	}

	public void autoBattleBtnTapped()
	{
		PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle = !PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle;
		//the hint is not needed once auto battle was used
		PlayerPrefs.SetInt("autoBattleHint", 1);
		SDGameController.Instance.checkAutoBattleHint();
		refreshAutoBattleBtn();
	}

	public void refreshAutoBattleBtn()
	{
		autoBattleText.text = PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle ? "AUTO" : "MANUAL";
	}

	public void speedBtnTapped()
	{
		if (!PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled)
		{
			SLPopoutController.CreatePopoutMessage(SDGameManager.T("Speed3ModeLocked"), 901, null);
			return;
		}
		PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled = !PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled;
		refreshSpeedBtn();
	}

	public void refreshSpeedBtn()
	{
		bool fast = PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled;
		Time.timeScale = fast ? 3f : 1f;
		speedText.text = fast ? "x3" : "x1";
	}
}
