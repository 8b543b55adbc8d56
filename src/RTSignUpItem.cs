/*
 * Handles one day of the sign-up rewards. initSignUpItem picks the reward from dayIndex and
 * highlights the item when the whole days since the stored first sign-up date equal dayIndex. It
 * marks the item received when the PlayerPrefs counter signUpTimes is greater than dayIndex.
 * getReawrd claims the reward: gold and gems go through getCoin and getGem. The knight reward goes
 * through getKnight, then the IEGet5StarKnight coroutine, then getRandomRareKnight, which rolls a
 * hero id, rarity and experience into the parent RTSignUpPanel's hero info panel. A counted claim
 * increments signUpTimes and reruns initSignUpItem so the received mark shows.
 */
using UnityEngine;
using SL.SimpleDefense;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;

public class RTSignUpItem : MonoBehaviour {
	/// <summary>
	/// Set by RTSignUpPanel from the item's array position before initSignUpItem runs. Values 0 to
	/// 6 have rewards; any other value leaves type and rewardNum as they were.
	/// </summary>
	public int dayIndex;
	SDConstants.SignUpType type;

	/// <summary>
	/// True only when dayIndex equals the days elapsed since the first sign-up date. getReawrd
	/// refuses the claim otherwise.
	/// </summary>
	public bool isCurrGetRewardDay;

	public int rewardNum;

	public Text rewardNumText;

	public Image bgImg;
	public Image contentImg;
	public Image receivedImg;


	public bool isRewardReceived;
	public Text dayText;

	public Sprite[] bgSprites;
	public Sprite[] contentSprites;

	/// <summary>
	/// getKnight finds this panel when it is first needed. IEGet5StarKnight and getRandomRareKnight
	/// use it directly, so they depend on getKnight running first.
	/// </summary>
	protected RTSignUpPanel signUpPanel;

	void Start () {

	}

	public void initSignUpItem()
	{

		// The first sign-up date is stored as yyyyMMdd text. TryParseExact overwrites lastDate and
		// sets it to DateTime.MinValue if parsing fails.
		string firstDaySignUpTime = PlayerPrefs.GetString("firstDaySignUpTime","19700101");
		DateTime lastDate= PersistentSingleton<SDDataManager>.Instance.getMyCurrTime() ;
		DateTime.TryParseExact( firstDaySignUpTime, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out lastDate);

		DateTime currentDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime() ;

		// The parsed date is at midnight, so Days counts whole 24-hour spans up to the current
		// time. A first date two days before today gives 2, which selects dayIndex 2.
		TimeSpan span2 = currentDate.Subtract(lastDate);

		int day = span2.Days;

		// Every item starts with the normal background and switches to bgSprites[1] below only if
		// it is today's.
		bgImg.sprite = bgSprites[0];

		if(dayIndex == 0)
		{
			type = SDConstants.SignUpType.Gold;
			rewardNum = 1000;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[0];
		}
		else if (dayIndex == 1)
		{
			type = SDConstants.SignUpType.Gem;
			rewardNum = 20;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[1];
		}

		else if (dayIndex == 2)
		{
			type = SDConstants.SignUpType.Gold;
			rewardNum = 50000;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[0];
		}
		
		else if (dayIndex == 3)
		{
			type = SDConstants.SignUpType.Gem;
			rewardNum = 30 ;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[1];
		}
		
		else if (dayIndex == 4)
		{
			type = SDConstants.SignUpType.Gold;
			rewardNum = 100000;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[0];
		}
		else if (dayIndex == 5)
		{
			type = SDConstants.SignUpType.Gem;
			rewardNum = 50;
			rewardNumText.text = "X" + rewardNum;
			contentImg.sprite = contentSprites[1];
		}
		
		else if (dayIndex == 6)
		{
			// The knight reward keeps the existing contentImg sprite and shows localized text
			// instead of a count.
			type = SDConstants.SignUpType.Knight;
			rewardNum = 1;
			rewardNumText.text = SDGameManager.T("SIGNUP_RANDOM_5_STAR_KNIGHT") ;
		}
		

		dayText.text = string.Format( SDGameManager.T("SIGN_UP_DAY"),dayIndex+1);


		isCurrGetRewardDay = false;

		if(day == dayIndex)
		{
			bgImg.sprite = bgSprites[1];
			
			isCurrGetRewardDay = true;
		}

		// signUpTimes counts claimed days. With a value of 3, items 0, 1 and 2 show as received.
		int signUpTimes = PlayerPrefs.GetInt("signUpTimes",0);

		if(signUpTimes>dayIndex)
		{
			isRewardReceived = true;
			receivedImg.gameObject.SetActive(true);
		}
		else
		{
			isRewardReceived = false;
			receivedImg.gameObject.SetActive(false);
		}


	}

	

	public void getReawrd()
	{
		// A claim is refused when SignUpDone is 1, which getKnight sets after the knight claim. It
		// is also refused when this item was already claimed or is not today's.
		if(PlayerPrefs.GetInt("SignUpDone",0) == 1 || isRewardReceived == true || isCurrGetRewardDay == false)
		{
			string str = SDGameManager.T("DAILY_SIGNUP_DONE");
			
			SLPopoutController.CreatePopoutMessage(str, 901, null);

			return;
		}

		// Gold and gem claims increment signUpTimes and rerun initSignUpItem right away. The
		// knight claim leaves that to getKnight, which does it only when a knight can be hired.
		if(type == SDConstants.SignUpType.Gold)
		{
			 getCoin(rewardNum);

			int signUpTimes = PlayerPrefs.GetInt("signUpTimes",0);
			PlayerPrefs.SetInt("signUpTimes",signUpTimes+1);
			
			initSignUpItem();

		}
		else if (type == SDConstants.SignUpType.Gem)
		{
		    getGem(rewardNum);

			int signUpTimes = PlayerPrefs.GetInt("signUpTimes",0);
			PlayerPrefs.SetInt("signUpTimes",signUpTimes+1);


			initSignUpItem();
		}
		
		else if (type == SDConstants.SignUpType.Knight)
		{
			getKnight();
		}
	}

	public void getCoin(int num)
	{
		string rewardContent = "<color=#FFFFFF>①</color>" + num;
		
		// The popup's close callback clears isGamePaused. The coins are added as soon as the popup
		// is created, not when it is confirmed.
		SLPopoutController.CreateCoinRewardsPopoutAlert(SDGameManager.T("YouGetRewards"),rewardContent, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage,(c, d) => {
			
			PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
			
		},"Windows/PopoutCoinRewardConfirmCon");
		
		
		PersistentSingleton<SDDataManager>.Instance.ChangeCoin(num);
	}

	public void getGem(int num)
	{
		string rewardContent = "<color=#FFFFFF>②</color>" + num;
		
		// Works like getCoin but uses the gem popup, has no close callback, and calls ChangeGem.
		SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"),rewardContent, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null,"Windows/PopoutGemRewardConfirmCon");

		PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
	}

	public void getKnight()
	{
		if(signUpPanel == null)
		{
			signUpPanel =  this.GetComponentInParent<RTSignUpPanel>();
		}

		// If no knight can be hired, the claim is not counted and the GuildFull message shows, so
		// the day can be claimed again later.
		if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight() == true)
		{
			
			int signUpTimes = PlayerPrefs.GetInt("signUpTimes",0);
			PlayerPrefs.SetInt("signUpTimes",signUpTimes+1);
			
			initSignUpItem();

			PlayerPrefs.SetInt("SignUpDone",1);
			StartCoroutine(IEGet5StarKnight());
		}
		else
		{
			string str = SDGameManager.T("GuildFull");
			SLPopoutController.CreatePopoutMessage(str, 901, null);
		}
	}

	/// <summary>
	/// Shows the knight animation for 2.1 seconds, fades it out and waits 0.3 seconds. It then
	/// opens the hero info panel, rolls a rarity-5 knight into it, and calls initHeroInfoPanel and
	/// getRareKnigts.
	/// </summary>
	public IEnumerator IEGet5StarKnight()
	{
		signUpPanel.getKnightAnim.localScale = Vector3.one;

		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel.getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);

		yield return new WaitForSeconds(2.1f);

		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(signUpPanel.getKnightAnim);

		yield return new WaitForSeconds(0.3f);

		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(signUpPanel.rareHeroInfoPanel);

		getRandomRareKnight(5);

		RTHeroInfo info = signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();

		info.initHeroInfoPanel();

		info.getRareKnigts();
	}

	public void getRandomRareKnight(int rarity)
	{
		int currMaxHeroId = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));


		List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();

		// The debug flag replaces the unlocked list with careers 0 to 8.
		if(PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER == true)
		{
			unlockedCareers = new List<int>();
			for(int i=0;i<9;i++)
			{
				unlockedCareers.Add(i);
			}
		}


		int unlockedCareersCount = unlockedCareers.Count;
		
		// Random.Range with ints excludes the upper bound, so every listed career is equally
		// likely.
		int randomHeroBase = unlockedCareers[ UnityEngine.Random.Range(0,unlockedCareersCount)];
		
		List<Dictionary<string,string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(string.Format("knight{0}",randomHeroBase));

		// For rarity 3 the result starts at 3. An 18% roll raises it to 4, then a separate 3% roll
		// sets it to 5 regardless. Rarity 5 always stays 5. Any other input uses 20% and 5% rolls
		// in the same way.
		int randomRarity = 3;

		if(rarity == 3)
		{
			if(UnityEngine.Random.Range(0,100) <18)
			{
				randomRarity = 4;
			}
			
			if(UnityEngine.Random.Range(0,100) <3)
			{
				randomRarity = 5;
			}
		}
		else if(rarity == 5)
		{
			randomRarity = 5;
		}
		else
		{
			if(UnityEngine.Random.Range(0,100) <20)
			{
				randomRarity = 4;
			}
			
			if(UnityEngine.Random.Range(0,100) <5)
			{
				randomRarity = 5;
			}
		}

		
		// The id is the career times 100000 plus a number in the rarity's band of width 20000. For
		// example, career 2 at rarity 5 gives 200000 plus 80000 to 99999, so 280000 to 299999.
		int randomHero = randomHeroBase * 100000 + UnityEngine.Random.Range(20000 * (randomRarity-1),20000 * randomRarity) ;

        int exp = getRandomExpByLevel(randomRarity);

		RTHeroInfo info = signUpPanel.rareHeroInfoPanel.GetComponent<RTHeroInfo>();

		info.currentSelectHeroId = randomHero;

		info.currentSelectHeroExp = exp;

		info.currentSelectHeroLv = randomRarity;

		info.initHeroInfoPanel();
	}

	/// <summary>
	/// Returns a random experience value from a band for each level, upper bound excluded: level 1
	/// gives 0 to 99, level 2 gives 100 to 324, level 3 gives 325 to 674, level 4 gives 675 to
	/// 1749, and level 5 gives 1750 to 2474. Any other level returns 0. limitExp is 10000, above
	/// every band, so each Min keeps the band's top.
	/// </summary>
	public int getRandomExpByLevel(int lv)
	{		
		int exp = 0;
		
		int townLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
		int limitExp = 10000;
		
		if(lv == 1)
		{
			exp = UnityEngine.Random.Range(0,Mathf.Min (100,limitExp) );
		}
		else if(lv == 2)
		{
			exp =  UnityEngine.Random.Range(100,Mathf.Min (325,limitExp) );
		}
		else if(lv == 3)
		{
			exp =  UnityEngine.Random.Range(325,Mathf.Min (675,limitExp) );
		}
		else if(lv == 4)
		{
			exp =  UnityEngine.Random.Range(675,Mathf.Min (1750,limitExp));
		}
		else if(lv == 5)
		{
			exp =  UnityEngine.Random.Range(1750,Mathf.Min (2475,limitExp));
		}
		
		return exp;
	}
}
