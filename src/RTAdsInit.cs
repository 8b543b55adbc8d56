/*
 * Connects the video ad SDK to in-game rewards. initADsSDK sets up the shared SDK once per
 * session, guarded by a flag on SDGameManager, and registers a CallbackExample listener for video
 * ads. When a video is dismissed, the listener sets the static isRewardShouldGiven flag. Update
 * polls that flag each frame, clears it, reads the pending reward type from SDGameManager and
 * dispatches to one of the grant methods. It then increments the persisted WatchAdsSuccessNum
 * counter, which RTCommonAdsBtn reads to decide whether to offer ads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RTAdsInit : MonoBehaviour
{
	public AndroidAdSdk androidAdSdk;

	public RTAdsInit.CallbackExample callbackExample;

	public SDGameSuccess gameSuccess;

  public RTHirePanel hirePanel;

	public RTStorePanel storePanel;

	public RTGameRevive revivePanel;

	public RTStoreItemDetail bonusEquipDeatil;

	public SDBattleManager battleManager;

	public SDHomeScene homeScene;

	public RTForgeSuccess forgeSuccess;

	public Transform equipBtn;

	/// <summary>
	/// Level and rarity of the row last picked by getEquipGoodId; getRandomEquip reads them right
	/// after that call to fill the detail panel and the stored item.
	/// </summary>
	private int bonusLv;

	private int bonusRarity;


	/// <summary>
	/// Set by the ad listener and consumed by Update; it is static so the listener, which holds no
	/// reference to this component, can reach it.
	/// </summary>
	public static bool isRewardShouldGiven;

	private void Update()
	{
		// The flag is cleared before the reward runs, so each set gives one grant, and several
		// dismissals between two frames give only one.
		if (RTAdsInit.isRewardShouldGiven)
		{
			RTAdsInit.isRewardShouldGiven = false;
			// The reward kind is read at grant time from SDGameManager rather than passed by the
			// listener, so whatever type holds now decides the reward.
			SDConstants.AdsRewardType type = PersistentSingleton<SDGameManager>.Instance.type;

			Debug.Log("Pelnolix giving reward:" + type);

			if (type == SDConstants.AdsRewardType.Revive)
			{
				revive ();
			}
			else if (type == SDConstants.AdsRewardType.DOUBLECOIN)
			{
				doubleCoin ();
			}
			else if (type == SDConstants.AdsRewardType.COIN500)
			{
				getCoin (500);
			}
			else if (type == SDConstants.AdsRewardType.Gem5)
			{
				getGem (2);
				// Stamps the grant time to the second under watchVideoFor5Gem, then lets the home
				// scene recheck its video button if one is present.
				var currentDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString ("watchVideoFor5Gem",currentDate);
				if (homeScene != null) {
					homeScene.checkWatchVideoBtn ();
				}
			}
			else if (type == SDConstants.AdsRewardType.Gem10)
			{
				getGem (2);
			}
			else if (type == SDConstants.AdsRewardType.KnightsRefresh)
			{
				refreshKnights ();
			}
			else if (type == SDConstants.AdsRewardType.GoodsRefresh)
			{
				refreshGoods ();
			}
			else if (type == SDConstants.AdsRewardType.RandomEquip)
			{
				getRandomEquip ();
				// This branch needs equipBtn assigned, as it is used without a null check.
				equipBtn.gameObject.SetActive(false);
			}
			else if (type == SDConstants.AdsRewardType.FreeCoin)
			{
				getFreeCoin ();
			}
			else if (type == SDConstants.AdsRewardType.UpgadeEquip)
			{
				if (forgeSuccess != null) {
					forgeSuccess.upgradeBtnTapped ();
				}
			}
			// Runs after every flagged pass, whatever the type, and the count persists across
			// sessions through PlayerPrefs.
			PlayerPrefs.SetInt ("WatchAdsSuccessNum",PlayerPrefs.GetInt ("WatchAdsSuccessNum",0)+1);
			Debug.Log ("WatchAdsSuccessNum:"+PlayerPrefs.GetInt ("WatchAdsSuccessNum",0));
		}
	}

	private void Start()
	{
		this.initADsSDK();
	}

	public void initADsSDK()
	{

		// The SDK object always comes from SDGameManager, while the init calls below run only once
		// per session, so later instances of this component reuse the already initialised SDK.
		this.androidAdSdk = PersistentSingleton<SDGameManager>.Instance.androidAdSdk;
		if (PersistentSingleton<SDGameManager>.Instance.isFirstTimeInitAds == false) {
			PersistentSingleton<SDGameManager>.Instance.isFirstTimeInitAds = true;

			this.androidAdSdk.sdkInit("YOUR_AD_SDK_APP_ID");

			// Only the video ad gets a listener; the interstitial is set up without one.
			this.callbackExample = new RTAdsInit.CallbackExample();
			this.androidAdSdk.initVideoAd(this.callbackExample);
			this.androidAdSdk.initInterstitialAd();

		}

	}

	/// <summary>
	/// Clears canRevive, counts the revive in reviveTimes, fades out the revive panel and revives
	/// all knights; revivePanel and battleManager must be assigned.
	/// </summary>
	public void revive()
	{
		Debug.Log("Callback:revive");
		PlayerPrefs.SetInt ("reviveTimes",PlayerPrefs.GetInt ("reviveTimes",0) + 1);
		PersistentSingleton<SDGameManager>.Instance.canRevive = false;
		var currentDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmm");
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.revivePanel.transform);

		this.battleManager.reviveAllKnights ();
	}

	public void doubleCoin()
	{
		Debug.Log("Callback:doubleCoin");
		// Does nothing in scenes without a success screen, and doubleCoinTimes only grows when the
		// doubling actually ran.
		if (this.gameSuccess != null) {
			Debug.Log("gameSuccess not null");
			this.gameSuccess.doubleCoin ();
			PlayerPrefs.SetInt ("doubleCoinTimes",PlayerPrefs.GetInt ("doubleCoinTimes",0) + 1);
		}

	}

	public void getCoin(int num)
	{
		Debug.Log("Callback:getCoin");
		// The popup callback unpauses the game when it is closed, but the coins are credited right
		// away, not on confirm.
		string description = "<color=#FFFFFF>①</color>" + num;
		SLPopoutController.CreateCoinRewardsPopoutAlert (SDGameManager.T ("YouGetRewards"), description, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d)
			{
				PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
			},"Windows/PopoutCoinRewardConfirmCon" );
		PersistentSingleton<SDDataManager>.Instance.ChangeCoin (num);
	}

	public void getGem(int num)
	{
		Debug.Log("Callback:getGem");
		string description = "<color=#FFFFFF>②</color>" + num;
		// Unlike getCoin, this popup gets no callback, so the pause state is left unchanged.
		SLPopoutController.CreateGemRewardsPopoutAlert (SDGameManager.T ("YouGetRewards"), description, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage,null,"Windows/PopoutGemRewardConfirmCon" );
		PersistentSingleton<SDDataManager>.Instance.ChangeGem (num);
	}
	/// <summary>
	/// Same steps as the Gem5 branch in Update, for callers that grant that reward directly.
	/// </summary>
	public void getGem2()
	{
		Debug.Log("Callback:getGem2");
		getGem (2);
		var currentDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
		PlayerPrefs.SetString ("watchVideoFor5Gem",currentDate);
		if (homeScene != null) {
			homeScene.checkWatchVideoBtn ();
		}
	}
	public void refreshKnights()
	{
		Debug.Log("Callback:refreshKnights");
		if (this.hirePanel != null) {
			Debug.Log ("hirePanel not null");
			this.hirePanel.refreshKnights ();
		}
	}

	public void refreshGoods()
	{
		Debug.Log("Callback:refreshGoods");
		if (this.storePanel != null) {
			Debug.Log ("storePanel not null");
			this.storePanel.refreshGoodsSuccess ();
		}
	}

	public void getRandomEquip()
	{
		Debug.Log("Callback:getRandomEquip");

		// Stores the grant date, at day resolution, under randomGoodsRefreshTime.
		var currentDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		PlayerPrefs.SetString ("randomGoodsRefreshTime",currentDate);
		int itemId = 0;
		int itemLevel = 0;
		SDConstants.BonusType bonusType = SDConstants.BonusType.Gold;
		// Builds a weighted pool with 15 entries for each of armor, handheld and stone whose
		// unequipped stock is below its maximum. If armor is full, the pool holds 30 entries, so
		// handheld and stone each get a 1 in 2 chance.
		List<int> bonusList = new List<int> (100);
		bool isArmorUpToLimit = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum (false);
		for (int i = 0; i < 15; i++)
		{
			if (isArmorUpToLimit == false)
			{
				bonusList.Add((int)SDConstants.BonusType.Armor);
			}
		}
		bool isHandheldUpToLimit = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum (false);
		for (int j = 0; j < 15; j++)
		{
			if (isHandheldUpToLimit == false)
			{
				bonusList.Add((int)SDConstants.BonusType.Handheld);
			}
		}
		bool isStoneUpToLimit = PersistentSingleton<SDDataManager>.Instance.checkStoneUnequipedUpToMaxNum (false);
		for (int j = 0; j < 15; j++)
		{
			if (isStoneUpToLimit == false)
			{
				bonusList.Add((int)SDConstants.BonusType.Stone);
			}
		}


		// Every allowed kind has the same weight, so the pick is uniform among the kinds that
		// still have room.
		bonusType = (SDConstants.BonusType)bonusList[UnityEngine.Random.Range(0, bonusList.Count)];
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(bonusEquipDeatil.transform);
		bonusEquipDeatil.equipItem.type = SDConstants.ForgeType.Potion;
		bonusEquipDeatil.equipItem.isSold = true;
		// Each branch calls getEquipGoodId before reading bonusLv and bonusRarity, because that
		// call sets them. It then adds one item of the rolled id, level and type to storage and
		// fills the detail panel.
		if (bonusType == SDConstants.BonusType.Handheld)
		{
			itemId = this.getEquipGoodId("handheld");
			var handheldType = this.getEquipType("handheld",itemId);
			bonusEquipDeatil.equipItem.itemId = itemId;
			bonusEquipDeatil.equipItem.itemLevel = bonusLv;
			bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
			PersistentSingleton<SDDataManager>.Instance.addHandheld (itemId, bonusLv, handheldType, 1);
			bonusEquipDeatil.initHandheldDetail ();
		}
		else if (bonusType == SDConstants.BonusType.Armor)
		{
			itemId = this.getEquipGoodId("armor");
			var armorType = this.getEquipType("armor",itemId);
			bonusEquipDeatil.equipItem.itemId = itemId;
			bonusEquipDeatil.equipItem.itemLevel = bonusLv;
			bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
			PersistentSingleton<SDDataManager>.Instance.addArmor (itemId, bonusLv, armorType, 1);
			bonusEquipDeatil.initArmorDetail ();
		}
		else if (bonusType == SDConstants.BonusType.Stone)
		{
			itemId = this.getEquipGoodId("stone");
			var stoneType = this.getEquipType("stone",itemId);
			bonusEquipDeatil.equipItem.itemId = itemId;
			bonusEquipDeatil.equipItem.itemLevel = bonusLv;
			bonusEquipDeatil.equipItem.itemRarity = bonusRarity;
			PersistentSingleton<SDDataManager>.Instance.addStone (itemId, bonusLv, stoneType, 1);
			bonusEquipDeatil.initStoneDetail ();
		}
	}

	/// <summary>
	/// Picks a random row from the named CSV whose level lies in the forge window and whose rarity
	/// matches a freshly rolled rarity, skipping id 9999. The window runs from max(forgeLevel,1) to
	/// min(forgeLevel+2,10), so forge level 4 gives 4–6 and forge level 9 gives 9–10. Besides
	/// returning the id, it stores the row's level and rarity in bonusLv and bonusRarity.
	/// </summary>
	public int getEquipGoodId(string fileName)
	{
		int equipId = 0;
		int forgeLevel = PersistentSingleton<SDDataManager>.Instance.getForgeLevel();
		int forgeMinLevel = forgeLevel < 1 ? 1 : forgeLevel;
		int forgeMaxLevel = forgeLevel + 2 > 10 ? 10 : forgeLevel + 2;
		List<Dictionary<string,string>> potionData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		List<Dictionary<string,string>> upgradeData = new List<Dictionary<string, string>> ();
		int nowLv = PersistentSingleton<SDGameManager>.Instance.currentLevel;
		int rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb (0f, 0, 0.3f, 0.1f, 0.1f);
		for (int i = 0; i < potionData.Count; i++)
		{
			Dictionary<string,string> potionInfo = potionData[i];
			// Rarity is compared as text, so the CSV value must match the integer's ToString form
			// exactly.
			if (potionInfo["id"] != "9999" && this.checkMeetForgeLevel(PersistentSingleton<SDDataManager>.Instance.getInteger(potionInfo["level"]),forgeMinLevel,forgeMaxLevel) && potionInfo["rarity"] == rarity.ToString())
			{
				upgradeData.Add (potionInfo);
			}
		}
		int id = UnityEngine.Random.Range(0, upgradeData.Count);
		equipId = PersistentSingleton<SDDataManager>.Instance.getInteger(upgradeData[id]["id"]);
		bonusLv = PersistentSingleton<SDDataManager>.Instance.getInteger(upgradeData[id]["level"]);
		bonusRarity = PersistentSingleton<SDDataManager>.Instance.getInteger(upgradeData[id]["rarity"]);
		return equipId;
	}
	/// <summary>
	/// The bounds are inclusive: with a 4–6 range, level 6 passes and level 7 fails.
	/// </summary>
	public bool checkMeetForgeLevel(int lv,int minLv,int maxLv)
	{
		bool result = false;
		if (lv >= minLv && lv <= maxLv)
		{
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Rereads the CSV and scans every row, so if several rows share the id, the last one decides.
	/// Returns 0 when no row matches or when fileName is not armor, handheld or stone.
	/// </summary>
	public int getEquipType(string fileName,int id)
	{
		int equipType = 0;
		List<Dictionary<string,string>> potionData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		for (int i = 0; i < potionData.Count; i++)
		{
			Dictionary<string,string> potionInfo = potionData[i];
			if (potionInfo["id"] == id.ToString())
			{
				if (fileName == "armor")
				{
					equipType = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(potionInfo["type"]);
				}
				else if (fileName == "handheld")
				{
					equipType = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(potionInfo["type"]);
				}
				else if (fileName == "stone")
				{
					equipType = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(potionInfo["type"]);
				}
			}
		}
		return equipType;
	}
	/// <summary>
	/// Grants the amount held in SDGameManager.rewardNum and unpauses at once; getCoin's popup
	/// unpauses again when it is closed.
	/// </summary>
	public void getFreeCoin()
	{
		Debug.Log("Callback:getFreeCoin:"+PersistentSingleton<SDGameManager>.Instance.rewardNum);
		this.getCoin (PersistentSingleton<SDGameManager>.Instance.rewardNum);
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
	}

	/// <summary>
	/// Only forwards dismissals into the static flag; present and failure events are just logged,
	/// so a failure sets nothing.
	/// </summary>
	public class CallbackExample : AndroidVideoAdListener
	{
		public void onAdsDismissed(string blockId, string result)
		{
			// Set for every dismissal, whatever blockId or result carry; Update does the actual
			// granting.
			RTAdsInit.isRewardShouldGiven = true;
			Debug.Log("video complete: " + blockId + "   " + result + " give reward:" + RTAdsInit.isRewardShouldGiven);
		}

		public void onAdsPresent(string blockId)
		{
			Debug.Log("video shown start");
		}

		public void onAdsFailure(string error)
		{
			Debug.Log("video error:" + error);
		}
	}
}
