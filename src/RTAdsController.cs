/*
 * Runs rewarded-video requests. Each watchAdsFor method sets the reward type, checks through
 * checkAdsAvailable whether the SDK has a cached video for that type's ad unit, and then calls
 * showRewardAds. showRewardAds plays the video, or first offers to spend an ads ticket when the
 * player holds any. When no video is ready, adsNotReady offers a ticket or gem instead. Spending
 * either one sets the static RTAdsInit.isRewardShouldGiven flag rather than granting anything
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class RTAdsController : MonoBehaviour
{
	/// <summary>
	/// Every readiness check and playback goes through its androidAdSdk, using the ad unit that
	/// SDDataManager maps from a reward type.
	/// </summary>
	public RTAdsInit adsManger;
	/// <summary>
	/// Each watchAdsFor method overwrites this before checking availability; isRewardAdsReady and
	/// adsNotReady read it rather than taking a parameter.
	/// </summary>
	public SDConstants.AdsRewardType type;
	private int rewardNum;
	public UnityEvent onSuccessEvent;
	public SDBattleManager battleManager;

	void Start ()
	{
	}

	//验证是否有视频广告可播放
	public bool isRewardAdsReady ()
	{
		// Returns the SDK cache answer for the single unit mapped from the type field, with no
		// fallback to other units.
		bool flag = false;

		bool videoReady = adsManger.androidAdSdk.getVideoAdCacheReady (PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType (type));
		if (videoReady) {
			flag = true;
		}
		return flag;
	}

	public void showRewardAds (SDConstants.AdsRewardType type)
	{		
		// The type is stored on SDGameManager before the popup appears, so it is already set when
		// either popup callback runs.
		PersistentSingleton<SDGameManager>.Instance.type = type;
		int num = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum ();
		// With at least one ticket the player is asked first: confirm spends a ticket and skips
		// the video, cancel plays the video anyway. With zero tickets the video plays directly.
		if (num > 0) {
			if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10) {
				SLPopoutController.PurchasePopoutAds1 (string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						getRewardByTicket ();
					} else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
						adsManger.androidAdSdk.showVideoAd (PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType (type));
					}
				}, string.Empty); 				
			} else {
				SLPopoutController.PurchasePopoutAds1 (string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						getRewardByTicket ();
					} else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
						adsManger.androidAdSdk.showVideoAd (PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType (type));
					}
				}, string.Empty); 
			}
		} else {
			adsManger.androidAdSdk.showVideoAd (PersistentSingleton<SDDataManager>.Instance.GetLedouAdsUnitByType (type));
		}
	}

	public bool checkAdsAvailable ()
	{       
		// Logs an adsClick event, then adsSuccess or adsFail. The failure path also opens
		// adsNotReady's popup, so a false result has already shown the player something.
		PersistentSingleton<SDGameManager>.Instance.type = type;
		bool flag = false;
		Umeng.Analytics.Event ("adsClick", type.ToString ());
		if (isRewardAdsReady ()) {
			Debug.Log ("PELNOLIX=====ADS ready type:" + type);
			Umeng.Analytics.Event ("adsSuccess", type.ToString ());
			flag = true;
		} else {
			adsNotReady ();
			Umeng.Analytics.Event ("adsFail", PersistentSingleton<SDGameManager>.Instance.type.ToString ());
			Debug.Log ("PELNOLIX=====ADS not ready type:" + type);
		}
		return flag;
	}

	public void DEBUG_ADS ()
	{
		Debug.Log ("PELNOLIX=====showRewardDebugView");
	}

	public void watchAdsFailed ()
	{
		string noAds = SDGameManager.T ("WatchAdsFailed");
		SLPopoutController.CreatePopoutAlert (string.Empty, noAds, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
	}

	public void adsNotReady ()
	{
		// With tickets, confirm spends one and cancel does nothing. Without tickets, non-gem
		// rewards get a two-choice popup (ticket or one gem), while Gem5 and Gem10 only get the
		// ADS_NOT_READY message.
		int tickets = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum ();
		if (tickets > 0) {
			if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10) {
				SLPopoutController.PurchasePopoutAds1 (string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						getRewardByTicket ();
					} else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
					}
				}, string.Empty);
			} else {
				SLPopoutController.PurchasePopoutAds1 (string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						getRewardByTicket ();
					} else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
					}
				}, string.Empty);
			}
		} else {
			if (type != SDConstants.AdsRewardType.Gem5 && type != SDConstants.AdsRewardType.Gem10) {
				SLPopoutController.PurchasePopoutAds2 (string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						// Reached only with zero tickets, so this confirm ends in
						// getRewardByTicket's TicketNotEnough alert.
						getRewardByTicket ();
					} else if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm2) {
						getRewardByGem ();
					}
				}, string.Empty);
			} else {
				string noTicket = SDGameManager.T ("ADS_NOT_READY");
				SLPopoutController.CreatePopoutAlert (string.Empty, noTicket, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
			}
		}
	}

	public void getRewardByTicket ()
	{
		// The count is checked again because adsNotReady can call this with zero tickets; a
		// successful spend costs exactly one ticket.
		int tickets = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum ();
		if (tickets > 0) {
			PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum (-1);	
			RTAdsInit.isRewardShouldGiven = true;
		} else {
			string noTicket = SDGameManager.T ("TicketNotEnough");
			SLPopoutController.CreatePopoutAlert (string.Empty, noTicket, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
		}
	}

	public void getRewardByGem ()
	{
		// Same pattern as the ticket path but charges one gem, so 12 gems become 11; a balance of
		// 0 or below shows DiamondNotEnough instead.
		int gem = PersistentSingleton<SDDataManager>.Instance.GetGem ();
		if (gem > 0) {
			PersistentSingleton<SDDataManager>.Instance.ChangeGem (-1);	
			RTAdsInit.isRewardShouldGiven = true;
		} else {
			string noTicket = SDGameManager.T ("DiamondNotEnough");
			SLPopoutController.CreatePopoutAlert (string.Empty, noTicket, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
		}
	}

	public void watchAdsForEquipUpgrade ()
	{
		// All watchAdsFor methods share this shape: set the type, then play only if
		// checkAdsAvailable found a cached video.
		type = SDConstants.AdsRewardType.UpgadeEquip;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsForRevive ()
	{
		type = SDConstants.AdsRewardType.REVIVE;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsForDoublebattleCoin ()
	{
		type = SDConstants.AdsRewardType.DOUBLECOIN;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsFor500Coin ()
	{
		type = SDConstants.AdsRewardType.COIN500;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsFor5Gem ()
	{
		type = SDConstants.AdsRewardType.Gem5;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsFor10Gem ()
	{
		type = SDConstants.AdsRewardType.Gem10;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsForKnightsRefresh ()
	{
		type = SDConstants.AdsRewardType.KnightsRefresh;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsForGoodsRefresh ()
	{
		type = SDConstants.AdsRewardType.GoodsRefresh;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void watchAdsForRandomEquip ()
	{
		type = SDConstants.AdsRewardType.RandomEquip;
		if (checkAdsAvailable ()) {
			showRewardAds (type);
		}
	}

	public void getTennAdsTickets ()
	{
		// Adds 10 tickets with no cost or check and confirms with the AdsTicketsAdd10 message.
		PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum (10);
		string s = SDGameManager.T ("AdsTicketsAdd10");
		SLPopoutController.CreatePopoutMessage (s, 901, null);
	}

	public void freeCoinBtnTapped ()
	{
		if (battleManager != null) {
			// Int Range excludes the upper bound, so values 0–29 of 0–99 pass: 30 taps in 100
			// offer coins, and the rest only play showFreeCoinAnim.
			if (UnityEngine.Random.Range (0, 100) < 30) {//get freecoin: 30%
				int freeCoin = battleManager.getRandomEnemyCoin (15);
				battleManager.hideFreeCoin ();
				// The game stays paused while the offer is open. Declining or an unready ad
				// unpauses it, but the path that shows the ad leaves it paused.
				PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;			
				SLPopoutController.CreateFreeCoinPopoutAlert (SDGameManager.T ("WatchForFreeCoin"), freeCoin + string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate(SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) {
					if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
						type = SDConstants.AdsRewardType.FreeCoin;
						// The offered amount is stored here and on SDGameManager.rewardNum before
						// the ad check.
						rewardNum = freeCoin;
						PersistentSingleton<SDGameManager>.Instance.rewardNum = rewardNum;
						if (checkAdsAvailable ()) {
							Debug.Log ("rewardNum:" + rewardNum);
							showRewardAds (type);
						} else {
							PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
						}
					} else {
						PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
					}
				}, "Windows/PopoutFreeCoinConfirmCon");
			} else {
				battleManager.showFreeCoinAnim ();
			}
		}
	}
}
