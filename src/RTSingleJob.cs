/*
 * Runs one idle income job card. initJobData loads the job's level and stored gold from
 * SDDataManager and sets per-type constants, then derives output per cycle, capacity and upgrade
 * price from the level. initJob advances the saved start timestamp by the whole cycles that have
 * passed and credits their gold up to capacity. It also sets the countdown, which Update ticks
 * down every frame before calling initJob again at zero. Upgrade and collect taps change coins and
 * saved job data, then rerun initJob so the card shows the new state. Collecting also plays a
 * staggered coin flight toward the panel's gold target.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UI;
using UnityEngine;
using UnityEngine.UI;

/* Summary
 * This script is called from RTJobsPanel.cs. The use of this script is to register each single job.
 * From creation to upgrade,collection and renew
 * 
 */
public class RTSingleJob : MonoBehaviour
{

    //Job status
    public SDConstants.JobsType jobsType;
    /// <summary>
    /// Level read from save in initJobData. 0 means not built yet, which switches initJob, Update
    /// and refreshProgressBar to their locked behaviour.
    /// </summary>
    public int jobUnlockLv = 0;

    //Images
    public Image bgImg;
    /// <summary>
    /// Indexed by job type in initJobData, so it needs an entry for each of the six types handled
    /// there.
    /// </summary>
    public Sprite[] bgSps;
    public Image lockImg;
    public Image lockBgImg;
    public Transform upgradeSign;
    public Transform upgradeImage;

    //Coin flying effect
    public Transform[] coinImgs;
    public Transform freeCoin;

    //Text
    public Text goldAddPerTimeNumText;
    public Text goldAddRemainTimeText;
    public Text capacityText;
    public Text upgradePriceText;
    public Text levelText;
    public Text titletext;
    public Transform unlockText;

    //Time progress bar
    public Image progressBarForeImg;
    private float t = 0;
    /// <summary>
    /// Seconds left in the current cycle. initJob sets it and Update decreases it each frame.
    /// </summary>
    private float remainT = 0;

    //Job data
    public int goldNumAddPerTime = 50;
    /// <summary>
    /// Cycle length in seconds, overwritten per type. It is used as a divisor in initJob and
    /// Update, so it must stay nonzero.
    /// </summary>
    public int goldNumAddDuration = 10;
    public int goldCurrNum = 100;
    public int goldMaxNum = 5000;
    public string goldNumAddStartTime = "20180621102030";

    public int upgradePrice = 1000;
    public int unlockPrice = 50;
    public int goldNumAddPerLevel = 50;
    public int goldMaxNumPerLevel = 5000;
    /// <summary>
    /// At this level upgrades are refused with a popout and the price text shows MAX.
    /// </summary>
    private int maxLevel = 50;

    /// <summary>
    /// Resolved lazily in initJob. IEShowCoinAnim reads its goldTarget, so initJob has to run
    /// before any coin animation.
    /// </summary>
    protected RTJobsPanel jobsPanel;
    public RTBasicRedDotController redDotController;

    void Start()
    {
    }

    /// <summary>
    /// Refreshes the card from saved data. It settles elapsed cycles into stored gold, fills texts
    /// and the bar, and is rerun by Update, upgrade and collect.
    /// </summary>
    public void initJob()
    {
        if (jobsPanel == null)
        {
            jobsPanel = GetComponentInParent<RTJobsPanel>();
        }
        //Initialize job data first before start initialization
        initJobData();

        //The job is not unlocked
        if (jobUnlockLv == 0)
        {
            // At level 0 the level getters return one level's worth, so the locked card previews
            // what the first level would give.
            goldAddPerTimeNumText.text = "<color=#FFFFFF>①</color>"+BigNumber.getBigNumber(goldNumAddPerTime);
            capacityText.text = SDGameManager.T("Capacity") + ":0/"+ BigNumber.getBigNumber(goldMaxNum);
            upgradePriceText.text = BigNumber.getBigNumber(upgradePrice);
            levelText.text = SDGameManager.T("NOT_BUILD_YET");
            // Formats the full cycle as hh:mm:ss with two-digit fields. For example 100 s gives
            // 00:01:40. Hours are not wrapped at 24.
            int hour = goldNumAddDuration / 3600;
            int minute = (goldNumAddDuration % 3600) / 60;
            int second = goldNumAddDuration % 60;
            string output = (hour < 10 ? "0" : "") + hour + ":" + (minute < 10 ? "0" : "") + minute + ":" + (second < 10 ? "0" : "") + second;
            goldAddRemainTimeText.text = output;

            unlockText.gameObject.SetActive(true);
            upgradeSign.gameObject.SetActive(false);

            lockImg.gameObject.SetActive(true);
            lockBgImg.gameObject.SetActive(true);

            redDotController.hideRedDot();
        }
        //The Job is unlocked
        else if (jobUnlockLv > 0)
        {
            upgradeSign.gameObject.SetActive(true);
            lockImg.gameObject.SetActive(false);
            lockBgImg.gameObject.SetActive(false);
            unlockText.gameObject.SetActive(false);
            //The major value:goldAddPerTime,upgradePrice,capacityText

            //Clac the time gap,calc new goldAddPerTime,new goldMaxNum.
            string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
            // The start time is stored as yyyyMMddHHmmss text. ParseExact throws if the saved
            // value does not match that pattern.
            string jobStartTimeByJobsType = PersistentSingleton<SDDataManager>.Instance.getJobsStartTime((int)jobsType);
            DateTime jobStartTimeDataTime = DateTime.ParseExact(jobStartTimeByJobsType, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
            DateTime currDateTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
            TimeSpan timeSpan = currDateTime.Subtract(jobStartTimeDataTime);
            // Worked example: with duration 20 and 65 s elapsed, remainSecond is 5 and timeTimes
            // is 3. The start moves forward 60 s and three payouts are added. Only whole cycles
            // are consumed, so the leftover 5 s still counts toward the next payout.
            int remainSecond = (int)timeSpan.TotalSeconds % goldNumAddDuration;
            // Max(0, …) keeps a start time later than the clock from removing gold or moving the
            // start backwards. In that case the remainder can be negative, which the check below
            // resets to 0.
            int timeTimes = Math.Max(0, (int)timeSpan.TotalSeconds / goldNumAddDuration);
            DateTime newDateTime = jobStartTimeDataTime.AddSeconds(timeTimes * goldNumAddDuration);
            PersistentSingleton<SDDataManager>.Instance.setJobsStartTime((int)jobsType, newDateTime.ToString("yyyyMMddHHmmss"));
            // Credits the settled cycles but caps at capacity. For example 40 stored + 3×15 with a
            // cap of 50 gives 50. Cycles past the cap are lost because the start time still
            // advances.
            int newGoldCurrNum = (goldCurrNum + timeTimes * goldNumAddPerTime) > goldMaxNum ? goldMaxNum : (goldCurrNum + timeTimes * goldNumAddPerTime);
            goldCurrNum = newGoldCurrNum;
            PersistentSingleton<SDDataManager>.Instance.setJobsCurrGoldNum((int)jobsType, newGoldCurrNum);
            if (remainSecond < 0)
            {
                remainSecond = 0;
            }
            // Countdown to the next payout. Continuing the example, 20 - 5 = 15 s.
            int initRemainSecond = goldNumAddDuration - remainSecond;
            remainT = (float)initRemainSecond;
            int hour = initRemainSecond / 3600;
            int minute = (initRemainSecond % 3600) / 60;
            int second = initRemainSecond % 60;
            string output = (hour < 10 ? "0" : "") + hour + ":" + (minute < 10 ? "0" : "") + minute + ":" + (second < 10 ? "0" : "") + second;
            goldAddRemainTimeText.text = output;
            // Fraction of the cycle already elapsed. 15 s left of 20 fills the bar to 0.25.
            refreshProgressBar(1-(float)remainT / goldNumAddDuration);
            goldAddPerTimeNumText.text = "<color=#FFFFFF>①</color>" + BigNumber.getBigNumber(goldNumAddPerTime);
            if (goldCurrNum < 0)
            {
                goldCurrNum = 0;
            }
            capacityText.text = SDGameManager.T("Capacity") + ":" + BigNumber.getBigNumber(goldCurrNum) + "/" + BigNumber.getBigNumber(goldMaxNum);
            upgradePriceText.text = BigNumber.getBigNumber(upgradePrice);
            // Equality with the cap hides the upgrade sign. upgradeBtnTapped separately refuses
            // any level at or above it.
            if (jobUnlockLv == maxLevel)
            {
                upgradePriceText.text =SDGameManager.T("MAX");
                upgradeSign.gameObject.SetActive(false);
            }
            else
            {
                upgradeSign.gameObject.SetActive(true);
            }
            levelText.text = SDGameManager.T("LV.") + jobUnlockLv;

            redDotController.CheckRedDot();
        }
    }

    /// <summary>
    /// Sets the per-type constants, then reads the level and stored gold from save. The three
    /// getters below read jobUnlockLv, so they must run after the level is loaded. A type not
    /// listed keeps whatever the fields held before.
    /// </summary>
    public void initJobData()
    {
        if (jobsType == SDConstants.JobsType.JobsType1)
        {

            titletext.text = SDGameManager.T("CleanForest");
            unlockPrice = 20;
            goldNumAddDuration = 20;
            goldNumAddPerLevel = 3;
            goldMaxNumPerLevel = 50;
            bgImg.sprite = bgSps[0];
        }
        else if (jobsType == SDConstants.JobsType.JobsType2)
        {
            titletext.text = SDGameManager.T("CollectWood");
            unlockPrice = 100;
            goldNumAddDuration = 40;
            goldNumAddPerLevel = 15;
            goldMaxNumPerLevel = 250;
            bgImg.sprite = bgSps[1];
        }
        else if (jobsType == SDConstants.JobsType.JobsType3)
        {
            titletext.text = SDGameManager.T("MiningStones");
            unlockPrice = 250;
            goldNumAddDuration = 100;
            goldNumAddPerLevel = 60;
            goldMaxNumPerLevel = 1000;
            bgImg.sprite = bgSps[2];
        }
        else if (jobsType == SDConstants.JobsType.JobsType4)
        {
            titletext.text = SDGameManager.T("MiningMetals");
            unlockPrice = 2000;
            goldNumAddDuration = 1000;
            goldNumAddPerLevel = 1200;
            goldMaxNumPerLevel = 20000;
            bgImg.sprite = bgSps[3];
        }
        else if (jobsType == SDConstants.JobsType.JobsType5)
        {
            titletext.text = SDGameManager.T("RunHost");
            unlockPrice = 10000;
            goldNumAddDuration = 5000;
            goldNumAddPerLevel = 12000;
            goldMaxNumPerLevel = 500000;
            bgImg.sprite = bgSps[4];
        }
        else if (jobsType == SDConstants.JobsType.JobsType6)
        {
            titletext.text = SDGameManager.T("CityBussiness");
            unlockPrice = 100000;
            goldNumAddDuration = 10000;
            goldNumAddPerLevel = 120000;
            goldMaxNumPerLevel = 1500000;
            bgImg.sprite = bgSps[5];
        }
        //Get level
        jobUnlockLv = PersistentSingleton<SDDataManager>.Instance.getJobsUnlockLv((int)jobsType);
        //The dynamic calculated values through the data
        goldNumAddPerTime = getGoldNumAddPerTimeByLevel((int)jobsType);
        goldCurrNum = PersistentSingleton<SDDataManager>.Instance.getJobsCurrGoldNum((int)jobsType);
        // Capacity and price use the level read just above. For example JobsType3 at level 2 gives
        // capacity 1000×2 = 2000 and price 250×3 = 750.
        goldMaxNum = getGoldMaxNumAddPerTimeByLevel((int)jobsType);
        upgradePrice = getUpgradePriceByLevel((int)jobsType);
    }

    /// <summary>
    /// Scales the foreground image horizontally. A locked job always shows an empty bar, and the
    /// scale is not clamped here.
    /// </summary>
    public void refreshProgressBar(float scale)
    {
        if (jobUnlockLv == 0)
        {
            progressBarForeImg.transform.localScale = new Vector3(0, 1, 1);
        }
        else {
            progressBarForeImg.transform.localScale = new Vector3(scale, 1, 1);
        }
        
    }
    //The output per time  of this job
    public int getGoldNumAddPerTimeByLevel(int lv)
    {
        int goldNum = 0;
        // Output grows linearly with level, for example JobsType2 at level 3 gives 15×3 = 45. The
        // parameter is not read; the field jobUnlockLv drives the result.
        goldNum = goldNumAddPerLevel * jobUnlockLv;
        if (jobUnlockLv == 0)
        {
            goldNum = goldNumAddPerLevel;
        }
        return goldNum;
    }

    //The max capacity of this job
    public int getGoldMaxNumAddPerTimeByLevel(int lv)
    {
        int goldNum = 0;
        // Capacity is one level's worth times the level, with level 0 falling back to a single
        // level's worth for the locked preview.
        goldNum = goldMaxNumPerLevel * jobUnlockLv;
        if (jobUnlockLv == 0)
        {
            goldNum = goldMaxNumPerLevel;
        }
        return goldNum;
    }

    //The upgrade price
    public int getUpgradePriceByLevel(int lv)
    {
        int price = 0;
        // Unlocking at level 0 costs unlockPrice, and each later step costs one more multiple.
        // JobsType1 at level 4 pays 20×5 = 100.
        price = unlockPrice * (jobUnlockLv + 1);
        return price;
    }

    /// <summary>
    /// Locked jobs do no countdown. Unlocked ones tick remainT and redraw the timer and bar every
    /// frame.
    /// </summary>
    void Update()
    {
        if (jobUnlockLv == 0)
        {
            return;
        }
        remainT -= Time.deltaTime;
        int hour = (int)remainT / 3600;
        int minute = ((int)remainT % 3600) / 60;
        int second = (int)remainT % 60;
        string output = (hour < 10 ? "0" : "") + hour + ":" + (minute < 10 ? "0" : "") + minute + ":" + (second < 10 ? "0" : "") + second;
        goldAddRemainTimeText.text = output;
        refreshProgressBar(1-(float)remainT/(float)goldNumAddDuration);
        // At zero, initJob recomputes everything from the saved start time and the clock,
        // crediting the finished cycle and starting the next countdown.
        if (remainT <= 0)
        {
            initJob();
        }
    }

    public void showMaxLevelPopout()
    {
        string msg = SDGameManager.T("MAXLevel");
        SLPopoutController.CreatePopoutMessage(msg, 901, null);
    }
    /// <summary>
    /// Upgrade job or unlock a job
    /// </summary>
    public void upgradeBtnTapped()
    {
        
        // Checks run in order: level cap, then coin balance, so a maxed job never reports missing
        // coins.
        if (jobUnlockLv >= maxLevel)
        {
            showMaxLevelPopout();
        }
        else if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < upgradePrice)
        {
            string msg = SDGameManager.T("CoinsNotEnough");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
        }
        else
        {
            // Coins are removed before the level rises, and both happen only after the balance
            // check above.
            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-upgradePrice);
            string msg = SDGameManager.T("UpgradeSuccess");
            if (jobUnlockLv == 0)
            {
                msg = SDGameManager.T("UnlockSuccess");
                //Init the startTimeStamp,for this job
                string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
                PersistentSingleton<SDDataManager>.Instance.setJobsStartTime((int)jobsType, currTime);
            }
            else {
                //Show Upgrade success effect
                showUpgradeAnim();
            }
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            //Add UnlockLv
            addJobsLv();
            // Runs after the saved level was raised, so initJobData reads the new level and new
            // prices.
            initJob();
        }
    }

    //Add unlock level
    public void addJobsLv()
    {
        PersistentSingleton<SDDataManager>.Instance.addJobsUnlockLv((int)jobsType);
    }

    //Collect the coin from job
    public void collectBtnTapped()
    {
        // goldCurrNum is the value cached by the last initJob or Update refresh.
        if (goldCurrNum == 0)
        {
            string msg = SDGameManager.T("CoinsNotReady");
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            return;
        }
        else
        {
            string msg = SDGameManager.T("YouGetRewards") + goldCurrNum;
            SLPopoutController.CreatePopoutMessage(msg, 901, null);
            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(goldCurrNum);
            // Saved gold is zeroed after crediting, and initJob then reloads that 0 into the card.
            PersistentSingleton<SDDataManager>.Instance.setJobsCurrGoldNum((int)jobsType, 0);
            initJob();
            // Runs after initJob, which guarantees jobsPanel is resolved for the flight target.
            showFreeCoinAnim();
        }
    }

    //Show free Coin anim
    public void showFreeCoinAnim()
    {
        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(11);
        StartCoroutine(IEshowFreeCoinAnim());
    }

    /// <summary>
    /// Starts one coroutine per coin, 0.05 s apart, so the coins overlap in a trail instead of
    /// waiting for each other.
    /// </summary>
    public IEnumerator IEshowFreeCoinAnim()
    {
        foreach (var coinImg in coinImgs)
        {
            StartCoroutine(IEShowCoinAnim(coinImg));
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void hideFreeCoin()
    {
        freeCoin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each coin needs a CanvasGroup. It fades in at freeCoin over 0.2 s, then flies to goldTarget
    /// in 0.5 s, then fades out while scaling to 1.3, about 0.9 s in all.
    /// </summary>
    public IEnumerator IEShowCoinAnim(Transform coinImg)
    {
        CanvasGroup c = coinImg.GetComponent<CanvasGroup>();
        c.alpha = 0;
        c.DOFade(1, 0.2f);
        coinImg.position = freeCoin.position;
        yield return new WaitForSeconds(0.2f);
        coinImg.DOMove(jobsPanel.goldTarget.position, 0.5f);
        yield return new WaitForSeconds(0.5f);
        c.DOFade(0, 0.2f);
        coinImg.DOScale(new Vector3(1.3f,1.3f,1),0.2f);
    }

    public void showUpgradeAnim()
    {
        PersistentSingleton<UIEffectManager>.Instance.showUpgradeEffect(upgradeImage);
    }
}
