/*
 * Runs the in-game store panel, which does four jobs: gem-to-coin exchanges, the ads-ticket
 * readout, a timed novice gift offer, and real-money purchases sent to purchaser.
 * initInPurchaseStore fills the exchange amounts and refreshes the gift and ticket text, so it
 * must run before any exchange button is used. refreshNoviceGiftState picks the gift tier from
 * PlayerPrefs flags and sets giftType, noviceGoldNum and remainT. Update then counts remainT down
 * on screen. The *Success methods grant rewards after a purchase. purchaseNoviceGiftSuccess reads
 * the giftType left by the last refresh to decide which coins and completion flag apply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.Purchasing;
using DG.Tweening;
using System.Text;

public class RTPurchasePanel : MonoBehaviour 
{
    public Text gem10ChangeCoinNum;
    public Text gem100ChangeCoinNum;
    public Text gem1000ChangeCoinNum;

    /// <summary>
    /// Coin amounts for the three exchange packs. They are set only in initInPurchaseStore and stay
    /// 0 until it runs.
    /// </summary>
    private int gem10coinNum;
    private int gem100coinNum;
    private int gem1000coinNum;

    public SDHomeScene homeScene;

    public Transform noviceGift;
    public Image noviceGiftImg;

    public Sprite[] noviceGiftSps;

    /// <summary>
    /// Seconds left on the novice gift countdown. Any negative value makes Update return at once,
    /// so -1 means no countdown is running.
    /// </summary>
    public float remainT;
    public Text cdTimeText;
    public Text noviceContentText;
    
    /// <summary>
    /// Coin amount of the gift tier chosen by the last refreshNoviceGiftState call.
    /// </summary>
    public int noviceGoldNum;

    /// <summary>
    /// Tier chosen by the last refresh. purchaseNoviceGiftSuccess branches on it for the coin
    /// amount and for which NoviceGift*Finish flag to set.
    /// </summary>
    public SDConstants.NovinceGiftType giftType;

    /// <summary>
    /// Copy of noviceGoldNum taken when the buy button is tapped, shown in the confirm popup.
    /// purchaseNoviceGiftSuccess overwrites it from giftType.
    /// </summary>
    public int currNoviceGoldNum;

    public RTBasicRedDotController redDotController; 

    public Text ticketContentText;

    public RTIPAManager purchaser;

    private void Start()
    {
    }
    #region inPurchase
    public void initInPurchaseStore()
    {
        int goldPerc = PersistentSingleton<SDDataManager>.Instance.getGoldPerc();
        // Scales each base amount by the gold percentage. goldPerc is divided by a float, so
        // fractional bonuses survive. Example: goldPerc 20 gives 50000*1.2=60000,
        // 600000*1.2=720000 and 8000000*1.2=9600000.
        gem10coinNum = Mathf.RoundToInt(50000f * (1f + goldPerc / 100f));
        gem100coinNum = Mathf.RoundToInt(600000f * (1f + goldPerc / 100f));
        gem1000coinNum = Mathf.RoundToInt(8000000f * (1f + goldPerc / 100f));
        gem10ChangeCoinNum.text = "X" + BigNumber.getBigNumber(gem10coinNum);
        gem100ChangeCoinNum.text = "X" + BigNumber.getBigNumber(gem100coinNum);
        gem1000ChangeCoinNum.text = "X" + BigNumber.getBigNumber(gem1000coinNum);  

        refreshNoviceGiftState();
        refreshAdsTicketsNum();
    }   

    public void refreshAdsTicketsNum()
    {
        int goldNum = PersistentSingleton<SDDataManager>.Instance.getAdsTicketsNum();
        ticketContentText.text = SDGameManager.T("CURR_TICKET_NUM") + goldNum + "\n" + SDGameManager.T("TICKET_CAL");
    }

    /// <summary>
    /// Resets the gift display, then checks tiers 1, 2 and 3 in that order. The first tier with its
    /// Showed flag set to 1 and its Finish flag still 0 wins. If no tier qualifies, the gift object
    /// stays hidden and remainT stays -1, so Update does nothing.
    /// </summary>
    public void refreshNoviceGiftState()
    {
        Debug.Log("dev== refreshNoviceGiftState1");
        // Both values start as the current time. startDt is overwritten below by the parsed start
        // time of the chosen tier.
        DateTime serverStartDt = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        DateTime startDt = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        remainT = -1f;
        cdTimeText.text = string.Empty;
        Debug.Log("dev== refreshNoviceGiftState2");
        noviceGift.gameObject.SetActive(false);
        noviceContentText.text = string.Empty;
        Debug.Log("dev== refreshNoviceGiftState3");
        if (PlayerPrefs.GetInt("NoviceGift1Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift1Showed", 0) == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType1;

            noviceGoldNum = 5000;
            noviceGiftImg.sprite = noviceGiftSps[0];

            // A missing start key falls back to the default string. If parsing fails,
            // TryParseExact leaves startDt at DateTime.MinValue.
            string startTime = PlayerPrefs.GetString("NoviceGift1StartTTime", "19700101000000");
            DateTime.TryParseExact(startTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDt);
            TimeSpan timePeriod = serverStartDt.Subtract(startDt);
            // The offer lasts 86400 seconds from its start time. Example: started 3 hours ago, so
            // 86400-10800=75600 remain and the timer shows 21:00:00. Past 24 hours the result is
            // negative, so Update never ticks and the timer text stays empty while the gift
            // remains visible.
            float currTime = 24 * 60 * 60 - (int)timePeriod.TotalSeconds;
            remainT = currTime;

            StringBuilder str = new StringBuilder();
            // Lists the gift contents: this tier's coins, 20 diamonds and one random 5-star
            // equipment. These match what purchaseNoviceGiftSuccess grants.
            str.Append(noviceGoldNum); str.Append(SDGameManager.T("Coins")); str.Append("\n20"); str.Append(SDGameManager.T("Diamonds"));
            str.Append("\n"); str.Append(SDGameManager.T("RANDOM_STAR5_EUQIP"));
            noviceContentText.text = str.ToString();
        }
        else if (PlayerPrefs.GetInt("NoviceGift2Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift2Showed", 0) == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType2;

            noviceGoldNum = 15000;
            noviceGiftImg.sprite = noviceGiftSps[1];
            string startTime = PlayerPrefs.GetString("NoviceGift2StartTTime", "19700101000000");
            DateTime.TryParseExact(startTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDt);
            TimeSpan timePeriod = serverStartDt.Subtract(startDt);
            float currTime = 24 * 60 * 60 - (int)timePeriod.TotalSeconds;
            remainT = currTime;
            StringBuilder str = new StringBuilder();
            str.Append(noviceGoldNum); str.Append(SDGameManager.T("Coins")); str.Append("\n20"); str.Append(SDGameManager.T("Diamonds"));
            str.Append("\n"); str.Append(SDGameManager.T("RANDOM_STAR5_EUQIP"));
            noviceContentText.text = str.ToString();
        }
        else if (PlayerPrefs.GetInt("NoviceGift3Finish", 0) == 0 && PlayerPrefs.GetInt("NoviceGift3Showed", 0) == 1)
        {
            noviceGift.gameObject.SetActive(true);
            giftType = SDConstants.NovinceGiftType.NovinceGiftType3;
            noviceGoldNum = 50000;
            noviceGiftImg.sprite = noviceGiftSps[2];
            string startTime = PlayerPrefs.GetString("NoviceGift3StartTTime", "19700101000000");
            DateTime.TryParseExact(startTime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startDt);
            TimeSpan timePeriod = serverStartDt.Subtract(startDt);
            float currTime = 24 * 60 * 60 - (int)timePeriod.TotalSeconds;
            remainT = currTime;
            StringBuilder str = new StringBuilder();
            str.Append(noviceGoldNum); str.Append(SDGameManager.T("Coins")); str.Append("\n20"); str.Append(SDGameManager.T("Diamonds"));
            str.Append("\n"); str.Append(SDGameManager.T("RANDOM_STAR5_EUQIP"));
            noviceContentText.text = str.ToString();
        }
    }

    /// <summary>
    /// Spends 10 gems for the gem10coinNum amount computed in initInPurchaseStore.
    /// </summary>
    public void exchangeFor1000Coin()
    {
        exchangeForCoin(10, gem10coinNum);
    }

	public void exchangeFor10000Coin()
	{
        exchangeForCoin(100, gem100coinNum);
    }

	public void exchangeFor100000Coin()
	{
        exchangeForCoin(1000, gem1000coinNum);
    }

    /// <summary>
    /// A balance equal to the fee is enough. Gems are deducted first, then getCoin shows the reward
    /// popup and adds the coins. When the balance is short, only a popup appears and nothing
    /// changes.
    /// </summary>
    public void exchangeForCoin(int gem, int coin)
    {
        int fee = gem;

        // if available to buy
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= fee)
        {
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-fee);
            getCoin(coin);
        }
        else
        {
            string popoutText = SDGameManager.T("DiamondNotEnough");
            SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
        }
    }

    /// <summary>
    /// Unpauses the game before the fade-out and refreshes the red dot when a controller is
    /// assigned.
    /// </summary>
    public void closeBtnTapped()
    {
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        if(redDotController != null)
        {
            redDotController.CheckRedDot();
        }
    }

    #endregion

    #region resume

    public void resumeBtnTapped()
    {
        resumeSuccess();
    }

    public void resumeSubscirbe()
    {
    }

    /// <summary>
    /// Enables the speed-3 setting and refreshes the ticket text. The 20 is only formatted into the
    /// success message.
    /// </summary>
    public void resumeSuccess()
    {
        PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = true;
        string popoutText = string.Format(SDGameManager.T("ResumeSuccess"), 20);
        SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
        refreshAdsTicketsNum();
    }
    #endregion

    #region VIP
    /// <summary>
    /// On confirm, the callback calls purchaseVipSuccess directly; no purchaser call is made on
    /// this path. Cancel does nothing.
    /// </summary>
    public void VIPBtnTapped()
    {
        SLPopoutController.CreateVipStorePurchasePopoutAlert(string.Empty, string.Empty, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController parentPopout, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                this.purchaseVipSuccess();
            }
        }, "Windows/PopoutVipStorePurchaseConfirmCon");
    }

    /// <summary>
    /// Stores the subscribed state, then asks homeScene, if assigned, to re-check it.
    /// </summary>
    public void purchaseVipSuccess()
    {
        PersistentSingleton<SDDataManager>.Instance.SetSubscibeState(true);
        string popoutText = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
        SLPopoutController.CreatePopoutMessage(popoutText, 901, null);
        if (homeScene)
        {
            homeScene.checkUserSubscribeState();
        }
    }
    #endregion

    /// <summary>
    /// The popup is created before the coins are added to the balance.
    /// </summary>
    public void getCoin(int num)
    {
        string coinStr = "<color=#FFFFFF>①</color>" + num;
        SLPopoutController.CreateCoinRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), coinStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutCoinRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(num);
    }

    /// <summary>
    /// Adds the same amount both as gems and as ads tickets. Example: getGem(300) gives +300 gems
    /// and +300 tickets, then the ticket text is refreshed.
    /// </summary>
    public void getGem(int num)
    {
        Debug.Log("dev==get Gem:" + num);
        string coinStr = "<color=#FFFFFF>②</color>" + num;
        SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), coinStr, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutGemRewardConfirmCon");
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(num);
        refreshAdsTicketsNum();
    }

    #region buyGem
	/// <summary>
	/// Only logs the click and starts the store purchase of product_1. Gems are granted later, in
	/// buyGem50Success.
	/// </summary>
	public void buyGem50()
	{
        Umeng.Analytics.Event("BuyClick", "Gem50");
        purchaser.BuyProductID(SDConstants.product_1);    
    }

    public void buyGem50Success()
    {
        // Logs the payment and the success event to Umeng with this pack's figures, then grants 50
        // gems through getGem.
        Umeng.GA.Pay(6, Umeng.GA.PaySource.Paypal, 50);
        Umeng.Analytics.Event("BuySuccess", "Gem50");
        getGem(50);
    }

    /// <summary>
    /// Same flow as buyGem50, using product_2; rewards come from buyGem300Success.
    /// </summary>
    public void buyGem300()
    {
        Umeng.Analytics.Event("BuyClick", "Gem300");
        purchaser.BuyProductID(SDConstants.product_2);
    }

    public void buyGem300Success()
    {
        Umeng.GA.Pay(30, Umeng.GA.PaySource.Paypal, 300);
        Umeng.Analytics.Event("BuySuccess", "Gem300");
        getGem(300);
    }

    /// <summary>
    /// Same flow as buyGem50, using product_3; rewards come from buyGem800Success.
    /// </summary>
    public void buyGem800()
    {
        Umeng.Analytics.Event("BuyClick", "Gem800");
        purchaser.BuyProductID(SDConstants.product_3);
    }

    public void buyGem800Success()
    {
        Umeng.GA.Pay(60, Umeng.GA.PaySource.Paypal, 800); 
        Umeng.Analytics.Event("BuySuccess", "Gem800");
        getGem(800);
    }

    /// <summary>
    /// The log prints the previous currNoviceGoldNum because it runs before the snapshot below. The
    /// store purchase of product_4 starts only if the popup is confirmed.
    /// </summary>
    public void buyNoviceGift()
    {
        Umeng.Analytics.Event("BuyClick","NewbiePackage");
        Debug.Log("dev== buy NewbiePackage click currNoviceGoldNum" + currNoviceGoldNum); 
        currNoviceGoldNum = noviceGoldNum;
        SLPopoutController.CreateNoviceGiftPurchasePopoutAlert(SDGameManager.T("NOVICE_GIFT_TITLE"), "X" + currNoviceGoldNum, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController parentPopout, SLPopoutController.PopoutWindowAlertActionType actionType) =>
        {
            if (actionType == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                purchaser.BuyProductID(SDConstants.product_4);
            }
        }, "Windows/PopoutNoviceGiftPurchaseConfirmCon");
        
    }

    /// <summary>
    /// Shows the ads-ticket explanation in a plain confirm-only popup.
    /// </summary>
    public void createTicketInfoPopout()
    {
        string desc = SDGameManager.T("TICKET_NO_ADS");
        SLPopoutController.CreatePopoutAlert(string.Empty, desc, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
    }

    /// <summary>
    /// Grants the novice gift. If the handheld check returns false, the reward is a handheld.
    /// Otherwise, if the armor check returns false, it is armor, and if both return true, it is a
    /// stone. A random id is then picked, its row is looked up, and one item, the tier's coins, 20
    /// gems and 20 tickets are added. The tier's Finish flag is then set and the countdown stopped.
    /// </summary>
    public void purchaseNoviceGiftSuccess()
    {
        Debug.Log("dev== Purchase Newbie Package Success");
        Umeng.Analytics.Event("BuySuccess", "NewbiePackage");
        SDConstants.BonusType bonusType = SDConstants.BonusType.Handheld;
        int id = 0;
        bool checkHandheld = PersistentSingleton<SDDataManager>.Instance.checkHandheldUnequipedUpToMaxNum(false);
        string fileName = string.Empty;
        if (!checkHandheld)
        {
            fileName = "handheld";
        }
        else
        {
            bool checkArmor = PersistentSingleton<SDDataManager>.Instance.checkArmorUnequipedUpToMaxNum(false);
            if (!checkArmor)
            {
                bonusType = SDConstants.BonusType.Armor;
                fileName = "armor";
            }
            else
            {
                bonusType = SDConstants.BonusType.Stone;
                fileName = "stone";
            }
        }
        id = getEquipGoodId(fileName);

        string imageName = string.Empty;
        string itemName = string.Empty;
        int level = 0;
        int type = 0;
        // Looks up the chosen id for the popup's name and image and for the item's level and type.
        // If no row matches, the names stay empty and level and type stay 0.
        List<Dictionary<string, string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        for(int i = 0; i < list.Count; ++i)
        {
            Dictionary<string, string> row = list[i];
            if(PersistentSingleton<SDDataManager>.Instance.getInteger(row["id"]) == id)
            {
                 itemName = PersistentSingleton<SDDataManager>.Instance.getEquipNameTranslation(row["name"]);
                 imageName = row["image"];  
                 level = PersistentSingleton<SDDataManager>.Instance.getInteger(row["level"]);
                 type = getEquipType(fileName, id);
                 break;
            }
        }

        if (bonusType == SDConstants.BonusType.Handheld)
        {
            PersistentSingleton<SDDataManager>.Instance.addHandheld(id, level, type, 1);
        }
        else if (bonusType == SDConstants.BonusType.Armor)
        {
            PersistentSingleton<SDDataManager>.Instance.addArmor(id, level, type, 1);
        }
        else if (bonusType == SDConstants.BonusType.Stone)
        {
            PersistentSingleton<SDDataManager>.Instance.addStone(id, level,type, 1);
        }
        Debug.Log("dev== currNoviceGoldNum" + currNoviceGoldNum);
        // These amounts repeat those in refreshNoviceGiftState and must stay in sync with them. If
        // giftType matches no branch, currNoviceGoldNum keeps the value set in buyNoviceGift.
        if (giftType == SDConstants.NovinceGiftType.NovinceGiftType1)
        {
            currNoviceGoldNum = 5000;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType2)
        {
            currNoviceGoldNum = 15000;
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType3)
        {
            currNoviceGoldNum = 50000;
        }
        SLPopoutController.CreateNoviceGiftBuySuccessPopoutAlert(imageName, itemName, SDGameManager.T("YouGot"), "X" + currNoviceGoldNum, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutNoviceGiftPurchaseSuccessConfirmCon");
        Debug.Log("dev== currNoviceGoldNum2" + currNoviceGoldNum);
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(currNoviceGoldNum);
        PersistentSingleton<SDDataManager>.Instance.ChangeGem(20);
        // Setting the Finish flag makes the next refresh skip this tier and move on to the next
        // tier whose Showed flag is 1.
        if (giftType == SDConstants.NovinceGiftType.NovinceGiftType1)
        {
            PlayerPrefs.SetInt("NoviceGift1Finish", 1);
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType2)
        {
            PlayerPrefs.SetInt("NoviceGift2Finish", 1);
        }
        else if (giftType == SDConstants.NovinceGiftType.NovinceGiftType3)
        {
            PlayerPrefs.SetInt("NoviceGift3Finish", 1);
        }
        Debug.Log("dev== Purchase Newbie Package Success111");
        // Stops the Update countdown right away, before any refresh runs.
        remainT = -1f;
        Debug.Log("dev== Purchase Newbie Package Success222");
        Debug.Log("dev== Purchase Newbie Package Success333");
        PersistentSingleton<SDDataManager>.Instance.changeAdsTicketsNum(20);
        Debug.Log("dev== Purchase Newbie Package Success444");
        refreshAdsTicketsNum();
        Debug.Log("dev== Purchase Newbie Package Success666");
        // refreshNoviceGiftState runs here only when redDotController is assigned.
        if (redDotController != null)
        {
            Debug.Log("dev== Purchase Newbie Package Success777");
            redDotController.CheckRedDot();
            Debug.Log("dev== Purchase Newbie Package Success888");
            refreshNoviceGiftState();
        }
    }

    /// <summary>
    /// Skips rows whose id is "9999" and keeps the rows whose rarity column equals the rolled
    /// rarity as a string. One of them is picked uniformly at random. If no row qualifies,
    /// Random.Range(0, 0) returns 0 and choices[0] throws.
    /// </summary>
    public int getEquipGoodId(string fileName)
    {
        int id = 0;

        var list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        var choices = new List<Dictionary<string, string>>();
        var l = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        var rarity = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb(0, 0, 0, 0, 1);
        for (int i = 0; i < list.Count; ++i)
        {
            var row = list[i];
            if (row["id"] == "9999")
            {
                continue;
            }
            if (row["rarity"] == rarity.ToString())
            {
                choices.Add(row);
            }
        }

        // randomly pick equipment by id
        int index = UnityEngine.Random.Range(0, choices.Count);
        id = PersistentSingleton<SDDataManager>.Instance.getInteger(choices[index]["id"]);

        return id;
    }

    /// <summary>
    /// Ids are compared as strings, so the row text must equal id.ToString() exactly. The loop has
    /// no break, so the last matching row wins. The result is 0 when nothing matches or fileName is
    /// not one of the three kinds.
    /// </summary>
    public int getEquipType(string fileName, int id)
    {
        int type = 0;
        var list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
        for (int i = 0; i < list.Count; ++i)
        {
            var row = list[i];
            if (row["id"] == id.ToString())
            {
                if (fileName == "armor")
                {
                    type = (int)PersistentSingleton<SDDataManager>.Instance.getArmorTypeByString(row["type"]);
                }
                else if (fileName == "handheld")
                {
                    type = (int)PersistentSingleton<SDDataManager>.Instance.getHandheldTypeByString(row["type"]);
                }
                else if (fileName == "stone")
                {
                    type = (int)PersistentSingleton<SDDataManager>.Instance.getStoneTypeByString(row["type"]);
                }
            }
        }
        return type;
    }

    /// <summary>
    /// Formats remainT as hh:mm:ss. Example: 3725.4 gives hour 1, minute (int)125.4/60=2 and
    /// seconds 5, shown as "01:02:05". At zero, the refresh recomputes the time from the stored
    /// start time, and a negative result ends the ticking.
    /// </summary>
    private void Update()
    {
        if (remainT < 0)
        {
            return;
        }
        remainT -= Time.deltaTime;

        int hour = (int)(remainT / 3600);
        int minute = (int)(remainT % 3600) / 60;
        int seconds = (int)(remainT % 60);
        string cdStr = (hour < 10?"0":string.Empty) + hour + ":" + (minute < 10 ?"0":string.Empty) + minute + ":" +( seconds < 10?"0":string.Empty) + seconds;
        cdTimeText.text = cdStr;
        if(remainT <= 0)
        {
            refreshNoviceGiftState();
        }
    }

    #endregion
}
