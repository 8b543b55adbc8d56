/*
 * Runs the home screen. Start refreshes every panel from saved progress, starts background checks
 * (login day, app version, interstitial ads, sign-in) and registers for knight-count
 * notifications. The button handlers open sub-panels through the shared fade-in effect; Forge and
 * Jobs first require a one-time coin payment, recorded in PlayerPrefs. State lives in PlayerPrefs
 * and the SDDataManager and SDGameManager singletons. Update runs the watch-ad cooldown countdown
 * that checkWatchVideoBtn starts, and shows a gift window once whenever giftFlag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

    public class SDHomeScene : MonoBehaviour
    {
		public Transform levelSelectPanel;
		public Transform relicUpgradePanel;
		public Transform leaguePanel;
		public Transform dispatchPanel;
		public Transform forgePanel;
		public Transform storePanel;
		public Transform fieldPanel;
		public Transform signUpPanel;
		public Transform dispatchLockImage;
		public Transform forgeLockImage;
		/// <summary>
		/// Each controller re-evaluates its own red dot when refreshRedDots runs at the end of
		/// Start.
		/// </summary>
		public RTBasicRedDotController[] reddotsController;
		public Transform guideActiveSign;
		public Text lvProgressText;
		public Image lvForeImg;
		public Transform fireEffect;
		public Text mainCastleLvText;
		public Text knightNumText;
		public Text woodSpeed;
		public Text stoneSpeed;
		public Text copperSpeed;
		public RTRebornInfo rebornInfo;
		public Transform watchAdsBtn;
		public _2dxFX_GrayScale grayScale;
		public Text watchAdsCDTimeText;
		public Button leagueBtn;
		/// <summary>
		/// When true, the next Update shows the gift window with the three reward strings and
		/// clears the flag, so the window appears once.
		/// </summary>
		bool giftFlag = false;
		/// <summary>
		/// Seconds left on the watch-ad cooldown. A negative value means the button is ready and
		/// stops Update from counting.
		/// </summary>
		float remainT = 0;
		public Transform VIP_FLAG;
		public RTPurchasePanel purchasePanel;
		public RTBasicRedDotController fieldRedDotController;
		public RTAdsInit adsManger;
        /// <summary>
        /// Reward amounts are kept as strings and parsed with int.Parse only when the gift window
        /// is confirmed.
        /// </summary>
        string rewardCoin = string.Empty, rewardGem = string.Empty, rewardContent = string.Empty;
        public Transform signUpBtn;
        public string UserUniqId = string.Empty;

		/// <summary>
		/// The order matters: the time scale is reset to normal and the gaming flag cleared before
		/// any panel is built. The home labels are filled before red dots are checked, and
		/// checkGiftMsg is deferred by one second through Invoke.
		/// </summary>
		void Start()
		{
			Debug.Log("Homescene Current Language:" + I2.Loc.LocalizationManager.CurrentLanguage);
			Time.timeScale = 1;
			Debug.Log("YOUR ID:" + getUserUniqId());
			Input.multiTouchEnabled = false;
			PersistentSingleton<SDGameManager>.Instance.isGaming = false;
			checkWatchVideoBtn();
			StartCoroutine(IEPlayMusic());
			checkLoginDays();
			refreshFieldBtnState();
			refreshJobsAndForgeState();
			checkGuideActiveSignState();
			refreshHomeInfo();
			rebornInfo.initRebornInfoPanel();
			// Registers for the notification named like the KnightsNumberChanged method so the
			// knight label updates when hires change.
			NotificationCenter.DefaultCenter.AddObserver(this, "KnightsNumberChanged");
			giftFlag = false;
			registerUser();
			Invoke("checkGiftMsg", 1);
			checkVersion();
			checkInteAds();
			loginGameCenter();
			refreshRedDots();
        }

		/// <summary>
		/// Does nothing until the tut_deco tutorial flag is set. After that it needs fewer than 50
		/// ad tickets and the manager's isShowInteAds flag.
		/// </summary>
		public void checkInteAds()
		{
			if(PlayerPrefs.GetInt("tut_deco",0)==0)
				return;

			if(PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum()<50)
			{
				if(PersistentSingleton<SDGameManager>.Instance.isShowInteAds)
				{
                    // The first time through, an explanation popup appears and ads play only if it
                    // is confirmed; the stored flag keeps it from showing again.
                    if (PlayerPrefs.GetInt("FirstTimeShowAdsExplain", 0) == 0)
                    {
                        PlayerPrefs.SetInt("FirstTimeShowAdsExplain", 1);
                        SLPopoutController.CreateFirstAdsExplainPopoutAlert(string.Empty, SDGameManager.T("ADS_EXPLAIN"), 901, true,
                            SLPopoutController.PopoutWindowAlertType.ConfrimMessage, (e, f) =>
                            {
                                if(f == global::SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                                {
                                    this.showInterstitialAds();
                                }
                            });
                    }
                    else
                    {
                        showInterstitialAds();
                    }
					
				}
			}
		}

		/// <summary>
		/// Ads are attempted only when the per-session battle counter equals 0, 3, 6, 9 or 14. The
		/// counter is incremented on every call, so the fifth call (counter 4) shows nothing.
		/// </summary>
		public void showInterstitialAds()
		{
			if(PersistentSingleton<SDGameManager>.Instance.battleTimes==0||PersistentSingleton<SDGameManager>.Instance.battleTimes==3||PersistentSingleton<SDGameManager>.Instance.battleTimes==6||PersistentSingleton<SDGameManager>.Instance.battleTimes==9||PersistentSingleton<SDGameManager>.Instance.battleTimes==14)
			{
				Debug.Log(PersistentSingleton<SDGameManager>.Instance.battleTimes+"ROBIN show interstitial ads:" + "YOUR_INTERSTITIAL_AD_ID");
				// A ready interstitial clears isShowInteAds, so checkInteAds won't try again until
				// that flag is set once more. The video fallback leaves the flag as it is.
				if (adsManger.androidAdSdk.getInterstitialAdCacheReady("YOUR_INTERSTITIAL_AD_ID"))
				{
					PersistentSingleton<SDGameManager>.Instance.isShowInteAds = false;
					adsManger.androidAdSdk.showInterstitialAd("YOUR_INTERSTITIAL_AD_ID");
				}
				else
				{
					Debug.Log("ROBIN show video ads:"+"YOUR_VIDEO_AD_ID");
					if (adsManger.androidAdSdk.getVideoAdCacheReady("YOUR_VIDEO_AD_ID"))
					{
						adsManger.androidAdSdk.showVideoAd("YOUR_VIDEO_AD_ID");
					}
				}
			}
			PersistentSingleton<SDGameManager>.Instance.battleTimes++;

		}

		/// <summary>
		/// Skipped until the tut_start_game flag is set. An empty stored version or that one listed
		/// version string is replaced with the current version, and seats 0 to 5 are marked
		/// unlocked.
		/// </summary>
		public void checkVersion()
		{
			if(PlayerPrefs.GetInt("tut_start_game",0)==0)
				return;
			
			string PlayerVersion=PlayerPrefs.GetString("PlayerVersion",string.Empty);
			Debug.Log("PlayerVersion:"+PlayerVersion);
			if(PlayerVersion=="20180912"||PlayerVersion==string.Empty)
			{
				PlayerPrefs.SetString("PlayerVersion",PersistentSingleton<SDDataManager>.Instance.getCurrVersion());
				PlayerPrefs.SetInt("seatUnlocked"+0,1);
				PlayerPrefs.SetInt("seatUnlocked"+1,1);
				PlayerPrefs.SetInt("seatUnlocked"+2,1);
				PlayerPrefs.SetInt("seatUnlocked"+3,1);
				PlayerPrefs.SetInt("seatUnlocked"+4,1);
				PlayerPrefs.SetInt("seatUnlocked"+5,1);
			}

		}

		/// <summary>
		/// The field red dot is shown once the player is past dimension 0 or has cleared level 20
		/// or beyond. For example, dimension 0 with max level 19 hides it.
		/// </summary>
		public void refreshFieldBtnState()
		{
			int maxLevel=PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
			int dimension=PersistentSingleton<SDDataManager>.Instance.GetDimension();
			if(dimension>0||maxLevel>=20)
			{
				fieldRedDotController.gameObject.SetActive(true);
			}
			else
			{
				fieldRedDotController.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// A subscription turns on the VIP badge and the speed-3 mode and doubles the gold rate to
		/// 2. Without one, all three are reset, so the method also undoes a lapsed subscription.
		/// </summary>
		public void checkUserSubscribeState()
		{
			if(PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
			{
				VIP_FLAG.gameObject.SetActive(true);
				PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled=true;
				PersistentSingleton<SDGameManager>.Instance.goldRate=2;
			}
			else
			{
				VIP_FLAG.gameObject.SetActive(false);
				PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled=false;
				PersistentSingleton<SDGameManager>.Instance.goldRate=1;
			}
		}



		public string getUserUniqId()
		{
            return string.Empty;
		}

		public void popOutMsg(string msg)
		{
			string output = msg;
			global::SLPopoutController.CreatePopoutAlert (string.Empty, output, 901, true, 
				global::SLPopoutController.PopoutWindowAlertType.ConfrimMessage);
		}

		public void loginGameCenter()
		{
			loginGp();
		}

		/// <summary>
		/// The manager's isFirstTimeEnterGame flag limits authentication to one attempt per
		/// session. The same flag guards IECalculateDispatchBonus, so once either has set it, the
		/// other's guarded block is skipped.
		/// </summary>
		public void loginGp()
		{
			Debug.Log("Robin GooglePlayGames Active");
			GooglePlayGames.PlayGamesPlatform.Activate();
			if(!PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame)
			{
				PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame = true;
				Debug.Log("Home Robin loginGp..........");
				Social.localUser.Authenticate((bool success) =>
					{               
						HandleAction( success );
					});
			}
		}

		private void HandleAction(bool success)
		{ 
			if (success) {                   
				Debug.Log("Robin Google Play Login Success.");
			}	
		}

		public void registerUser()
		{
		}

		public void loginUser()
		{
		}

		public void checkGiftMsg()
		{
		}

		/// <summary>
		/// Confirming adds the parsed coin and gem amounts. Dismissing any other way grants
		/// nothing.
		/// </summary>
		public void popGiftWindow(string rewardCoin,string rewardGem,string rewardContent)
		{
			string msg =  SDGameManager.T("YouGetRewards")+ "①" +rewardCoin + "②" +rewardGem;
		    global::SLPopoutController.CreatePopoutAlert(rewardContent, 
		        msg, 901, true, 
		        global::SLPopoutController.PopoutWindowAlertType.ConfrimMessage,(c,d)=>{
		        if(d== SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
		            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(int.Parse(rewardCoin));
		            PersistentSingleton<SDDataManager>.Instance.ChangeGem(int.Parse(rewardGem));
		        }
		    });
		}

		void OnAuthFinished( ISN_Result res )
		{
			if( res.IsSucceeded )
				Debug.Log( GameCenterManager.Player.Id + " Game Center login success" );
			else
				Debug.Log( "Game Center login failed" );
		}

		/// <summary>
		/// The button starts disabled and grayed, then is enabled if at least 20 minutes have
		/// passed since the saved watch time. With no saved time, the default epoch string makes it
		/// ready at once.
		/// </summary>
		public void checkWatchVideoBtn()
		{
			watchAdsBtn.GetComponent<Button>().enabled=false;
			grayScale.enabled = true;
			string currDateTimeStr=PlayerPrefs.GetString("watchVideoFor5Gem", "19700101000000");
			DateTime lastTime = DateTime.ParseExact(currDateTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
			DateTime currTime=PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
			TimeSpan timeSpan = currTime.Subtract(lastTime);
			//增加小时计算
			if(timeSpan.Days>=1||timeSpan.Hours>=1||timeSpan.Minutes>=20)
			{
				watchAdsBtn.GetComponent<Button>().enabled=true;
				grayScale.enabled = false;
				watchAdsCDTimeText.text=string.Empty;
				remainT=-1;
			}
			else
			{
				// Example: a watch 5 minutes ago gives 1200 - 300 = 900 seconds, which Update
				// shows as 00:15:00.
				remainT=20*60-(float)(timeSpan.TotalSeconds);
			}
		}

		public void enbaleLeagueBtn()
		{
			StartCoroutine(IEenbaleLeagueBtn());
		}

		/// <summary>
		/// Re-enables the league button half a second after LeagueBtnTapped disables it, so extra
		/// taps during the fade-in are ignored.
		/// </summary>
		public IEnumerator IEenbaleLeagueBtn()
		{
			yield return new WaitForSeconds(0.5f);
			leagueBtn.enabled=true;
		}

		/// <summary>
		/// refreshJobsAndForgeState also runs from Start, so the lock images are set twice at
		/// startup.
		/// </summary>
		public void refreshHomeInfo()
		{
			refreshLevelProgressBar();
			refreshMainCastle();
			refreshKnightsNum();
			refreshMineSpeed();
			refreshJobsAndForgeState();
		}

		public void refreshMineSpeed()
		{
		}

		/// <summary>
		/// The label is formatted from a localized template whose placeholder gets "owned/max", for
		/// example "3/10".
		/// </summary>
		public void KnightsNumberChanged()
		{
			int ownedKnightNum=PersistentSingleton<SDDataManager>.Instance.GetHeroOwned().Count;
			int maxKnightNum=PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum();
			string text=ownedKnightNum+"/"+maxKnightNum;
			knightNumText.text = string.Format(SDGameManager.T("A_HireKnights"),text);
		}

		public void refreshKnightsNum()
		{
			KnightsNumberChanged();
		}

		public void refreshMainCastle()
		{
			int mainCastleLv=PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
			mainCastleLvText.text=SDGameManager.T ("Guild")+":"+SDGameManager.T ("LV.")+mainCastleLv;
		}

		/// <summary>
		/// Progress is measured within the current dimension's cap of (dimension + 1) * 100 levels,
		/// with the cap limited to 500. Example: dimension 1 with 150 levels passed gives min(150,
		/// 200) = 150 over 200, which is 75% and a bar scale of 0.75.
		/// </summary>
		public void refreshLevelProgressBar()
		{
			int curMaxPassLv = Mathf.Min (PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel(), PersistentSingleton<SDDataManager>.Instance.GetDimension() * 100 + 100);
			int nowDi = PersistentSingleton<SDDataManager>.Instance.GetDimension ();
			int maxPassLv = (nowDi + 1) * 100>=500? 500:(nowDi + 1) * 100;
			lvProgressText.text =SDGameManager.T ("PROGRESS")+" "+ Mathf.RoundToInt((float)curMaxPassLv / maxPassLv * 100)+"%";
			var scale = (float)curMaxPassLv / maxPassLv;
			// The scale is clamped to 1 because from dimension 4 on the cap stays at 500 while
			// passed levels can go higher.
			scale = scale <= 1 ? scale : 1;
			lvForeImg.transform.localScale = new Vector3(scale, 1, 1);
		}

		public void checkGuideActiveSignState()
		{
			if(PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget())
			{
				guideActiveSign.gameObject.SetActive(false);
			}
			else
			{
				guideActiveSign.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// A stored value of 0 or a missing key means locked, which shows the lock image. The
		/// unlock handlers write 1.
		/// </summary>
		public void refreshJobsAndForgeState()
		{
			if(PlayerPrefs.GetInt("JobsLockState", 0)==0)
			{
				dispatchLockImage.gameObject.SetActive(true);
			}
			else
			{
				dispatchLockImage.gameObject.SetActive(false);
			}

			if(PlayerPrefs.GetInt("ForgeLockState", 0)==0)
			{
				forgeLockImage.gameObject.SetActive(true);
			}
			else
			{
				forgeLockImage.gameObject.SetActive(false);
			}
		}

		public void refreshRedDots()
		{
			foreach (RTBasicRedDotController rc in reddotsController)
			{
				rc.CheckRedDot();
			}
		}

		/// <summary>
		/// Home music starts after a one-second delay instead of straight from Start.
		/// </summary>
		public IEnumerator IEPlayMusic()
		{
			yield return new WaitForSeconds(1);
			PersistentSingleton<SDGameManager>.Instance.audioManager.ChangeMusicTo("musicHomeScene");
		}

		/// <summary>
		/// The saved and current dates are compared as yyyyMMdd strings, so the first visit on each
		/// new calendar day counts one login. Any hour on a later day counts.
		/// </summary>
		public void checkLoginDays()
		{
			string yearStr=PlayerPrefs.GetString("lastLoginTime", "19700101");
			string dateStr=PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
			if(yearStr!=dateStr)
			{
				//更新登陆时间
				PlayerPrefs.SetString("lastLoginTime",dateStr);
				PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("login",1);
                // On a new day, the sign-up panel opens by itself if the tutorial flag is set and
                // sign-up isn't done.
                if (PlayerPrefs.GetInt("tut_deco", 0) == 1 && PlayerPrefs.GetInt("SignUpDone", 0) == 0)
                {
                    signUpBtnTappped();
                }
				
			}

            // This runs on every visit, not just new days, so the sign-up button stays hidden once
            // SignUpDone is 1.
            if (PlayerPrefs.GetInt("SignUpDone", 0) == 1)
            {
                signUpBtn.gameObject.SetActive(false);
            }
		}

		public void GameStartBtnTapped()
		{
			Umeng.Analytics.Event("ClickEvent", "EvilTower");
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(levelSelectPanel);		
			levelSelectPanel.GetComponent<SDLevelSelect>().initLevelSelect();		
			levelSelectPanel.GetComponent<SDLevelSelect>().reddotController.CheckRedDot();
			levelSelectPanel.GetComponent<SDLevelSelect>().resetScollViewPosition(0.1f);
		}

		/// <summary>
		/// The scale is reset to one before the fade-in, presumably because a closed panel is left
		/// at another scale. The same reset appears in the league, store, sign-up and unlocked
		/// forge handlers.
		/// </summary>
		public void RelicBtnTapped()
		{
			relicUpgradePanel.localScale=Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(relicUpgradePanel);		
			SDRelicUpgrade sdr=relicUpgradePanel.GetComponent<SDRelicUpgrade>();
			sdr.initRelicUpgradePanel();
		}

		/// <summary>
		/// The button is disabled until IEenbaleLeagueBtn restores it half a second later. The
		/// close button is hidden first and then handed to showCloseBtn.
		/// </summary>
		public void LeagueBtnTapped()
		{
			Umeng.Analytics.Event("ClickEvent", "League");
			leagueBtn.enabled=false;
			leaguePanel.localScale = new Vector3(1, 1, 1);
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(leaguePanel);	
			RTLeague rl=leaguePanel.GetComponent<RTLeague>();
			rl.closeBtn.gameObject.SetActive(false);
			rl.showCloseBtn();
			enbaleLeagueBtn();
			rl.showEmployers();
			rl.checkShowHint();
		}

		public void MineBtnTapped()
		{
		}

		public void storeBtnTappped()
		{
			Umeng.Analytics.Event("ClickEvent", "Store");
			storePanel.localScale=Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(storePanel);		
			RTStorePanel rs=storePanel.GetComponent<RTStorePanel>();
			rs.initStorePanel();
		}

		public void fieldBtnTappped()
		{
			Umeng.Analytics.Event("ClickEvent", "Field");
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(fieldPanel);	
			RTFieldPanel sdField=fieldPanel.GetComponent<RTFieldPanel>();
			sdField.resetScollViewPosition();
			fieldRedDotController.hideRedDot();
		}

		public void signUpBtnTappped()
		{
			Umeng.Analytics.Event("ClickEvent", "SignUp");
            signUpPanel.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel);		
			RTSignUpPanel rs=signUpPanel.GetComponent<RTSignUpPanel>();
			rs.initSignUpPanel();
		}

		/// <summary>
		/// While locked, a confirm popup offers the unlock for 500 coins. Coins are checked only at
		/// confirm time. The lock flag is saved, the coins are deducted and the lock image is
		/// refreshed, and a second popup offers to open the panel.
		/// </summary>
		public void ForgeBtnTapped()
		{
			Umeng.Analytics.Event("ClickEvent", "Forge");
			if(PlayerPrefs.GetInt("ForgeLockState",0)==0)
			{
				object msg = SDGameManager.T("FORGE_LOCK_HINT");
				global::SLPopoutController.CreateJobsUnlockPopoutAlert ("500", msg.ToString(), 901, true, 
					global::SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(c,d)=>{
						if(d== SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
							if(PersistentSingleton<SDDataManager>.Instance.GetCoin()>=500)
							{
								PlayerPrefs.SetInt("ForgeLockState",1);
								PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-500);
								refreshJobsAndForgeState();
								object msg2 = SDGameManager.T("FORGE_UNLOCK_HINT");
								global::SLPopoutController.CreateForgeUnlockPopoutAlert (string.Empty,msg2.ToString(), 901, true, 
									global::SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(e,f)=>{
										if(f== SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
											// The first opening after an unlock goes to the
											// handheld view; later openings go to
											// forgeMaterialEnoughBtnTapped.
											PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgePanel);		
											RTForgePanel rst=forgePanel.GetComponent<RTForgePanel>();
											rst.initForgePanel();
											rst.forgeHandheldBtnTapped();
										}
									});
							}
							else
							{
								object msg1 = SDGameManager.T("CoinsNotEnough");
								global::SLPopoutController.CreatePopoutAlert (string.Empty, msg1.ToString(), 901, true, 
									global::SLPopoutController.PopoutWindowAlertType.ConfrimMessage);
							}
						}
					});
			}
			else
			{
				forgePanel.localScale=Vector3.one;
				PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgePanel);		
				RTForgePanel rs=forgePanel.GetComponent<RTForgePanel>();
				rs.initForgePanel();
				rs.forgeMaterialEnoughBtnTapped();
			}
		}

		/// <summary>
		/// Same unlock flow as ForgeBtnTapped, at 200 coins and with the JobsLockState key. The
		/// panel opens with its scroll view reset.
		/// </summary>
		public void dispatchBtnTapped()
		{
			Umeng.Analytics.Event("ClickEvent", "Jobs");
			if(PlayerPrefs.GetInt("JobsLockState",0)==0)
			{
				object msg = SDGameManager.T("JOBS_LOCK_HINT");
				global::SLPopoutController.CreateJobsUnlockPopoutAlert ("200", msg.ToString(), 901, true, 
					global::SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(c,d)=>{
						if(d== SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
							if(PersistentSingleton<SDDataManager>.Instance.GetCoin()>=200)
							{
								PlayerPrefs.SetInt("JobsLockState",1);
								PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-200);
								refreshJobsAndForgeState();
								object msg2 = SDGameManager.T("JOBS_UNLOCK_HINT");
								global::SLPopoutController.CreateForgeUnlockPopoutAlert (string.Empty,msg2.ToString(), 901, true, 
									global::SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(e,f)=>{
										if(f== SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
											PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(dispatchPanel);		
											RTJobsPanel rs=dispatchPanel.GetComponent<RTJobsPanel>();
											rs.initJobsPanel();
											rs.resetScollViewPosition();
										}
									});
							}
							else
							{
								object msg1 = SDGameManager.T("CoinsNotEnough");
								global::SLPopoutController.CreatePopoutAlert (string.Empty, msg1.ToString(), 901, true, 
									global::SLPopoutController.PopoutWindowAlertType.ConfrimMessage);
							}
						}
					});
			}
			else
			{
				PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(dispatchPanel);		
				RTJobsPanel rs=dispatchPanel.GetComponent<RTJobsPanel>();
				rs.initJobsPanel();
				rs.resetScollViewPosition();
			}
		}

		public void calculateDispatchBonus()
		{
			StartCoroutine(IECalculateDispatchBonus());
		}

		/// <summary>
		/// After a one-second delay, resources are granted for the time since the last saved check.
		/// The grant is each mine's per-second speed times the elapsed seconds, capped at
		/// getMaxOfflineBonusHours.
		/// </summary>
		public IEnumerator IECalculateDispatchBonus()
		{
			yield return new WaitForSeconds(1);
			if(!PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame)
			{
				PersistentSingleton<SDGameManager>.Instance.isFirstTimeEnterGame = true;
				int offlineSeconds=0;
				// With no saved time, the default is the current time, so the first run gives zero
				// seconds and only saves the time.
				string lastCheckTime=PlayerPrefs.GetString("lastDispatchCalculateTime",PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString());
				var myDateTime = System.Convert.ToDateTime(lastCheckTime);
				DateTime currTime=PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
				TimeSpan _ts = new TimeSpan(myDateTime.Ticks);
				TimeSpan _now = new TimeSpan(currTime.Ticks);
				TimeSpan timeSpan = _now.Subtract(_ts);
				int maxOfflineBonusHours=PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
				// Example: a cap of 8 hours and 10 hours away gives 28800 seconds, and a wood
				// speed of 2 gives 57600 wood.
				if(timeSpan.TotalSeconds>3600*maxOfflineBonusHours)
				{
					offlineSeconds=3600*maxOfflineBonusHours;
				}
				else
				{
					// A clock set backwards gives negative seconds, which count as zero so no
					// resources are taken.
					offlineSeconds=Mathf.Max(0,(int)timeSpan.TotalSeconds);
				}
				int woodGet=PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed()*offlineSeconds;
				int stoneGet=PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed()*offlineSeconds;
				int copperGet=PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed()*offlineSeconds;
				if(woodGet!=0||stoneGet!=0||copperGet!=0)
				{
					// The shown duration is the full elapsed time formatted as HH:MM:SS, not the
					// capped seconds used for the rewards.
					string timeDesc=(((int)timeSpan.TotalHours)<10?"0":string.Empty)+((int)timeSpan.TotalHours)+":"+(timeSpan.Minutes<10?"0":string.Empty)+timeSpan.Minutes+":"+(timeSpan.Seconds<10?"0":string.Empty)+timeSpan.Seconds;
					object text = string.Format(SDGameManager.T("OFFLINE_TIME_TEXT"),timeDesc);
					global::SLPopoutController.CreateMaterialRewardsPopoutAlert (text.ToString(), string.Empty, BigNumber.getBigNumber(woodGet), BigNumber.getBigNumber(stoneGet),BigNumber.getBigNumber(copperGet), 901, true, 
						global::SLPopoutController.PopoutWindowAlertType.ConfrimMessage);
					PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodGet);
					PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneGet);
					PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperGet);
				}
				// The time is saved even when nothing was granted, so the next interval starts
				// from now. It is written with DateTime.ToString and read back with
				// Convert.ToDateTime, both in the current culture.
				string saveTimeStr=PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString();
				PlayerPrefs.SetString("lastDispatchCalculateTime",saveTimeStr);
			}
		}

		/// <summary>
		/// Computes the same capped interval as IECalculateDispatchBonus but only returns it. It
		/// grants nothing and leaves the saved time unchanged.
		/// </summary>
		public int getOfflineSeconds()
		{
			int offlineSeconds=0;
			string lastCheckTime=PlayerPrefs.GetString("lastDispatchCalculateTime",PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString());
			var myDateTime = System.Convert.ToDateTime(lastCheckTime);
			DateTime currTime=PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
			TimeSpan _ts = new TimeSpan(myDateTime.Ticks);
			TimeSpan _now = new TimeSpan(currTime.Ticks);
			TimeSpan timeSpan = _now.Subtract(_ts);
			int maxOfflineBonusHours=PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
			if(timeSpan.TotalSeconds>3600*maxOfflineBonusHours)
			{
				offlineSeconds=3600*maxOfflineBonusHours;
			}
			else
			{
				offlineSeconds=(int)timeSpan.TotalSeconds;
			}
			return offlineSeconds;
		}

		/// <summary>
		/// Erases all PlayerPrefs keys and the saved game-data store, including every tutorial,
		/// lock and sign-up flag read above.
		/// </summary>
		public void clearDataBtnTapped()
		{
			PlayerPrefs.DeleteAll();
			GDEDataManager.ClearSaved();
		}

		void Update()
		{
			// This check runs before the cooldown early return, so the gift window can appear
			// while no countdown is active.
			if(giftFlag)
			{
				giftFlag=false;
				popGiftWindow(rewardCoin,rewardGem,rewardContent);
			}
			if(remainT<0)
				return;
			remainT -= Time.deltaTime;

			// Casting to int truncates. For example, 3725.6 seconds gives hour 1, minute 2, second
			// 5, shown as 01:02:05.
			int hour = (int)remainT / 3600;
			int min = (int)remainT % 3600 / 60;
			int sec = (int)remainT % 60;

			string time = (hour < 10 ? "0" : string.Empty) + hour + ":" + (min < 10 ? "0" : string.Empty) + min + ":" + (sec < 10 ? "0" : string.Empty) + sec;
			watchAdsCDTimeText.text=time;

			// When the countdown passes zero, remainT goes negative, so from the next frame the
			// early return stops the countdown, and the button is enabled again.
			if(remainT<=0)
			{
				watchAdsCDTimeText.text=string.Empty;
				watchAdsBtn.GetComponent<Button>().enabled=true;
				grayScale.enabled = false;
			}
		}
    }
