using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Revive offer after the knights fall: a video ad (RTAdsController.watchAdsForRevive, rewarded
/// by RTAdsInit.revive) revives them, at most maxReviveTimes a day; giving up shows the results.
/// </summary>
public class RTGameRevive : MonoBehaviour
{
	public Transform reviveBtn;
	public Text reviveTimesText;
	public int maxReviveTimes = 5;

	public void initGameRevive()
	{
		SDGameController.Instance.checkLastReviveTime();
		int leftTimes = Mathf.Max(0, maxReviveTimes - PlayerPrefs.GetInt("reviveTimes", 0));
		reviveTimesText.text = leftTimes + "/" + maxReviveTimes;
		reviveBtn.gameObject.SetActive(leftTimes > 0);
	}

	public void giveUpBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(SDGameController.Instance.gameFailLayer);
		SDGameSuccess result = SDGameController.Instance.gameFailLayer.GetComponent<SDGameSuccess>();
		result.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() - PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
	}
}
