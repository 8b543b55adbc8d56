/*
 * Weekly subscriber reward panel. initWeeklyReward hides the panel for non-subscribers. For
 * subscribers it switches between a claimable look and a waiting look that shows the next claim
 * date. Claiming saves the claim time and refreshes the panel at once. It then plays a coroutine
 * that reveals a randomly rolled level 4 or 5 knight in the hero info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class RTRewardWeekly : MonoBehaviour
{

    public Sprite[] bgSps;
    public Image bgImg;
    public Button GetRewardBtn;
    public Text nextRewardTime;
    public Transform rareHeroInfoPanel;
    public Transform getKnightAnim;
    public Transform rewardBtn;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void initWeeklyReward()
    {
        if (PersistentSingleton<SDDataManager>.Instance.GetSubscibeState())
        {
            this.gameObject.SetActive(true);
            // The test is strictly more than 7 days, so exactly 7 days after the last claim the
            // panel still shows the waiting state.
            if (PersistentSingleton<SDDataManager>.Instance.GetDaysSinceLastWeeklyReward() > 7)
            {
                // bgSps needs at least two sprites: index 0 for claimable and index 1 for waiting.
                bgImg.sprite = bgSps[0];
                GetRewardBtn.enabled = true;
                nextRewardTime.text = string.Empty;
                rewardBtn.gameObject.SetActive(true);
            }
            else
            {
                bgImg.sprite = bgSps[1];
                GetRewardBtn.enabled = false;
                nextRewardTime.text = SDGameManager.T("VIP_NEXT_REWARD_TIME") + getNextRewardTime();
                rewardBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }


    public string getNextRewardTime()
    {
        string lastWeeklyRewardTime = PlayerPrefs.GetString("lastSubscribedWeeklyRewardTime", "19700101");
        System.DateTime lastGetRewardDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        if (lastWeeklyRewardTime.Length > 0)
        {
            System.DateTime.TryParseExact(lastWeeklyRewardTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out lastGetRewardDate);
        }
        // Adds seven days to the stored claim date and formats the result as yyyy-MM-dd for
        // display.
        System.DateTime targetTime = lastGetRewardDate.AddDays(7);
        string datestring = targetTime.ToString("yyyy-MM-dd");
        return datestring;
    }

    public void getRewardBtnTapped()
    {
        getKnight();
    }

    public void getKnight()
    {
        // A full roster blocks the claim before anything is saved, so the reward stays available.
        if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
        {
            // The claim time is saved before the animation starts, so initWeeklyReward below
            // already shows the waiting state while the knight is revealed.
            PersistentSingleton<SDDataManager>.Instance.SaveSubscribedWeeklyRewardTime();
            StartCoroutine(IEGet5StarKnight());
            initWeeklyReward();
        }
        else
        {
            string content = SDGameManager.T("GuildFull");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        }
    }

    public IEnumerator IEGet5StarKnight()
    {
        //获取随机礼包
        getKnightAnim.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);

        PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
        // Waits 2.1 s for the animation, fades it out, then waits 0.3 s before opening the hero
        // panel.
        yield return new WaitForSeconds(2.1f);//等动画2.1s
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);//2触发

        yield return new WaitForSeconds(0.3f);//开宝箱前摇0.3s
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);

        // The knight is rolled before the panel is refreshed, so initHeroInfoPanel sees the new
        // id, experience and level.
        getRandomRareKnight();
        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
        heroInfo.getRareKnigts();
    }

    public void getRandomRareKnight()
    {
        //随机英雄
        string seed = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss");
        int newis = PersistentSingleton<SDDataManager>.Instance.getInteger(seed);

        List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER)
        {
            unlockedCareers = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                unlockedCareers.Add(i);
            }
        }
        // The career list must hold at least one entry; the integer Random.Range excludes its
        // upper bound, so every listed career is equally likely.
        int maxCareerRange = unlockedCareers.Count;
        int index = unlockedCareers[UnityEngine.Random.Range(0, maxCareerRange)];
        List<Dictionary<string, string>> rowsList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight" + index);
        List<int> newKnight = new List<int>();
        int lv = 4;
        // Half the rolls give level 5 and the rest level 4.
        if (Random.Range(0, 100) < 50)
        {
            lv = 5;
        }
        // The career sets the hundred-thousands and the level picks a band 20000 wide: career 3 at
        // level 5 gives 300000 + [80000, 100000), so 380000 to 399999.
        int id = index * 100000 + Random.Range(20000 * (lv - 1), 20000 * lv);
        int hireExp = getRandomExpByLevel(lv);

        RTHeroInfo heroInfo = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
        heroInfo.currentSelectHeroId = (int)id;
        heroInfo.currentSelectHeroExp = hireExp;
        heroInfo.currentSelectHeroLv = lv;
        heroInfo.initHeroInfoPanel();

    }


    /// <summary>
    /// Returns a random experience inside the band for lv, with the upper bound excluded: 0–99,
    /// 100–324, 325–674, 675–1749 and 1750–2474 for levels 1 to 5, and 0 for any other level.
    /// maxExpPg1 is above every bound, so the Min never changes them.
    /// </summary>
    public int getRandomExpByLevel(int lv)
    {
        int random = 0;
        int castleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int maxExpPg1 = 10000;//经验值
        if (lv == 1)
        {
            random = Random.Range(0, Mathf.Min(100, maxExpPg1));
        }
        else if (lv == 2)
        {
            random = (int)Random.Range(100, Mathf.Min(325, maxExpPg1));
        }
        else if (lv == 3)
        {
            random = (int)Random.Range(325, Mathf.Min(675, maxExpPg1));
        }
        else if (lv == 4)
        {
            random = (int)Random.Range(675, Mathf.Min(1750, maxExpPg1));
        }
        else if (lv == 5)
        {
            random = (int)Random.Range(1750, Mathf.Min(2475, maxExpPg1));
        }
        return random;
    }
}
