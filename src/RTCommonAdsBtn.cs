/*
 * Offers one of three ways to obtain the same reward. It shows an ad-ticket button when the player
 * has tickets; otherwise it shows a watch-ad button or, if checkIfShowAds declines, a gem button
 * costing gemNum. Each successful payment fires onSuccessEvent and then reruns initAdsBtn, so the
 * visible button matches the new ticket count.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RTCommonAdsBtn : MonoBehaviour
{
	public Transform adsBtn;
	public Transform adsTicketBtn;
	public Transform gemBtn;
	public Text adsTicketsNumText;
	public Text gemNumText;
	public int adsTicketsNum;
	public SDConstants.AdsRewardType type;
	public UnityEvent onSuccessEvent;
	private int gemNum = 2;
	private int goldNum = 2000;
	private void Start()
	{
		this.initAdsBtn ();

	}

	public void initAdsBtn()
	{
		this.adsTicketsNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum ();
		if (this.adsTicketsNum > 0) {
			this.adsTicketsNumText.text = SDGameManager.T ("LEFT") + " " + this.adsTicketsNum;
			this.adsBtn.gameObject.SetActive (false);
			this.adsTicketBtn.gameObject.SetActive (true);
			this.gemBtn.gameObject.SetActive (false);
		} else {
			if(checkIfShowAds()){
				this.adsBtn.gameObject.SetActive (true);
				this.adsTicketBtn.gameObject.SetActive (false);
				this.gemBtn.gameObject.SetActive (false);
			}else{
				
				this.adsBtn.gameObject.SetActive (false);
				this.adsTicketBtn.gameObject.SetActive (false);
				this.gemBtn.gameObject.SetActive (true);
				this.gemNumText.text = ""+gemNum;
			}
			
		}

	}

	/// <summary>
	/// Once WatchAdsSuccessNum exceeds 6, each call has an 80% chance (80 of the 100 values from
	/// Range(0,100)) to hide the ad button in favour of gems; at 6 or fewer, the ad is always
	/// offered.
	/// </summary>
	public bool checkIfShowAds(){
		bool result = true;
		int continuousSuccessnum = PlayerPrefs.GetInt ("WatchAdsSuccessNum",0);
		if(continuousSuccessnum > 6){
			int isShowAds = UnityEngine.Random.Range (0, 100);
			if (isShowAds < 80) {
				result = false;
			} else {
				result = true;
			}
		}

		return result;
	}
	public void adsTicketBtnTapped()
	{
		// The ticket is spent before the event fires, with no count check here; initAdsBtn shows
		// this button only while tickets are above zero.
		PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum (-1);
		if(this.onSuccessEvent != null){
			this.onSuccessEvent.Invoke();
		}
		this.initAdsBtn ();
	}
	public void gemBtnTapped(){
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= gemNum) {
			PersistentSingleton<SDDataManager>.Instance.ChangeGem (-gemNum);
			if (this.onSuccessEvent != null) {
				this.onSuccessEvent.Invoke ();
			}
			this.initAdsBtn ();
		} else {
			string content = SDGameManager.T ("DiamondNotEnough");
			SLPopoutController.CreatePopoutMessage(content, 901, null);
			// With too few gems, a message pops up and the purchase store opens through
			// playerInfoController, which must be assigned.
			this.playerInfoController.inPurchaseStoreBtnTapped();
		}

	}
	public void goldBtnTapped(){
		// Coins follow the same pattern as gems, but initAdsBtn never toggles a gold button.
		if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= goldNum) {
			PersistentSingleton<SDDataManager>.Instance.ChangeCoin (-goldNum);
			if (this.onSuccessEvent != null) {
				this.onSuccessEvent.Invoke ();
			}
			this.initAdsBtn ();
		} else {
			string content = SDGameManager.T ("CoinsNotEnough");
			SLPopoutController.CreatePopoutMessage(content, 901, null);
			this.playerInfoController.inPurchaseStoreBtnTapped();
		}

	}
	public SLPlayerInfoController playerInfoController;
}
