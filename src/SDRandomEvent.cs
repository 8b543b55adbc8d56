using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random event between battles: a good one (always, while a knight gives alwaysGoodEvent) pays
/// ten coins per floor; a bad one pays nothing. SDGameController.hideEventLayer closes it.
/// </summary>
public class SDRandomEvent : MonoBehaviour
{
	public Text eventText;

	public void InitEvent()
	{
		SDGameManager gm = PersistentSingleton<SDGameManager>.Instance;
		if (gm.alwaysGoodEvent || Random.Range(0, 2) == 0)
		{
			int coin = 10 * gm.currentLevel;
			PersistentSingleton<SDDataManager>.Instance.ChangeCoin(coin);
			eventText.text = SDGameManager.T("EventGood") + " +" + coin;
		}
		else
		{
			eventText.text = SDGameManager.T("EventBad");
		}
	}
}
