using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result panel at the end of a run (on both the success and the fail layer): floors cleared,
/// coins won, materials dropped, and the double-coin reward (RTAdsInit.doubleCoin after an ad).
/// Home and replay are SDGameFail's buttons.
/// </summary>
public class SDGameSuccess : MonoBehaviour
{
	public Text coinText;
	public Text levelText;
	public Transform doubleCoinBtn;
	public RTPageController dropMaterialsPage;

	public int coinNum;
	public bool isCoinDoubled;

	public void initGameSuccessPanel(int coin)
	{
		SDGameManager gm = PersistentSingleton<SDGameManager>.Instance;
		coinNum = Mathf.Max(0, coin);
		isCoinDoubled = false;
		coinText.text = "" + coinNum;
		levelText.text = gm.startLevel + "-" + gm.currentLevel + SDGameManager.T("F");
		doubleCoinBtn.gameObject.SetActive(coinNum > 0);
		//the ad reward doubles the coins of the panel shown (success or fail layer)
		FindObjectOfType<RTAdsInit>().gameSuccess = this;
		if (dropMaterialsPage)
		{
			dropMaterialsPage.transform.parent.gameObject.SetActive(true);
			dropMaterialsPage.showDropMaterials();
		}
	}

	/// <summary>
	/// Pays the run's coins once more, only once.
	/// </summary>
	public void doubleCoin()
	{
		if (isCoinDoubled)
		{
			return;
		}
		isCoinDoubled = true;
		PersistentSingleton<SDDataManager>.Instance.ChangeCoin(coinNum);
		coinNum *= 2;
		coinText.text = "" + coinNum;
		doubleCoinBtn.gameObject.SetActive(false);
	}
}
