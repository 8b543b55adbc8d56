/*
 * Runs a hiring panel whose employer slots are regenerated once per half-hour slot of the clock,
 * or on demand. The current slot is kept in PlayerPrefs under "employersRefreshTime" as yyyyMMddHH
 * followed by "00" or "30". initHirePanel refreshes the slots if that key is stale, then pushes
 * slot indexes to the item views. After that, Update polls getTimeDiff every frame, which both
 * builds the countdown text and triggers the next refresh. refreshEmployers seeds Random from the
 * clock, then picks a career, a weighted level, an id and an exp value for each slot and stores
 * them through setEmployer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RTHireHalfHour : MonoBehaviour {
    /// <summary>
    /// One view per employer slot; updateEmployersState indexes it up to
    /// SDConstants.maxHireNumPerTime, so it must hold at least that many entries.
    /// </summary>
    public RTSingleHireItem[] hireItems;
    public Transform HireKnightPanel;
    public Text employersEmptyText;
    public Text cdTimeText;

    public Text mainCastleText;
    public Transform employerDetailPanel;

    public RTHeroInfo heroInfo;

    public int employeesCount;

    public int nextRefreshTime = 0; //下一次刷新的时间（分钟）0 或 30

    public Transform knightInfoPanel;
    public Transform heroesSelectPanel;
    public Transform heroDetailPanel;

    /// <summary>
    /// Raw per-level weights; getNewProb divides each by the sum of the weights up to the max
    /// level, so they need not add up to 1.
    /// </summary>
    public float hireKnightLv1Prob;
    public float hireKnightLv2Prob;
    public float hireKnightLv3Prob;
    public float hireKnightLv4Prob;
    public float hireKnightLv5Prob;
    /// <summary>
    /// Replaced on every getKnightRandomLevel call, so it only ever holds the last lookup table
    /// built.
    /// </summary>
    public List<int> knightLevelArr;

    public RTKnightManagePanel knightManagePanel;
    public RTLeague leaguePanel;
    public Transform selectEffect;

    public RTBasicRedDotController redDotController;
    public Text clickKnightHintText;

    public SLPlayerInfoController playerInfoController;

    void Start() {
    }

    public void initHirePanel() {
        redDotController.hideRedDot();
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = true;
        employerDetailPanel.gameObject.SetActive(false);
        clickKnightHintText.text = SDGameManager.T("clickKnightHintText");
        showHireProb();
        showEmployers();
        // Read after showEmployers, because that call may have rewritten the saved slot key that
        // this value is derived from.
        nextRefreshTime = getNextRefreshTime();
        updateEmployersState();
        initMainCastleText();
    }

    public void initMainCastleText() {
        int maxLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        string refreshHintStr = string.Format(SDGameManager.T("KnightsLvHintText"), maxLevel);
        mainCastleText.text = refreshHintStr;
    }

    public void showEmployers() {
        // The epoch-like default never matches the current hour, so a first run always refreshes.
        string employersRefreshTime = PlayerPrefs.GetString("employersRefreshTime", "197001010000");
        string currTimeStrHead = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH");
        string currTimeStr0min = currTimeStrHead + "00";
        string currTimeStr30min = currTimeStrHead + "30";
        // A key from any other hour means at least one slot boundary was missed.
        if (employersRefreshTime != currTimeStr0min && employersRefreshTime != currTimeStr30min) {
            saveCurrentRefreshTime();
            refreshEmployers();
        } else {
            int savedMin = PersistentSingleton<SDDataManager>.Instance.getInteger(employersRefreshTime.Substring(employersRefreshTime.Length - 2, 2));
            int currMin = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString());
            // The key is from this hour, so only its minutes matter: a saved 00 with the clock at
            // minute 35 gives 35 ≥ 30 and refreshes. A saved 30 can never reach a gap of 30 inside
            // the same hour.
            if (currMin - savedMin >= 30) {
                saveCurrentRefreshTime();
                refreshEmployers();
            }
        }
    }

    public void saveCurrentRefreshTime() {
        string currTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH");
        string currMinStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString();
        // Rounds the minute down to its slot: minute 47 stores the hour followed by "30", minute
        // 12 stores it followed by "00".
        if (PersistentSingleton<SDDataManager>.Instance.getInteger(currMinStr) >= 30) {
            currTimeStr = currTimeStr + "30";
        } else {
            currTimeStr = currTimeStr + "00";
        }
        PlayerPrefs.SetString("employersRefreshTime", currTimeStr);
    }

    public int getNextRefreshTime() {
        int nextTime = 0;
        string employersRefreshTime = PlayerPrefs.GetString("employersRefreshTime", "197001010000");
        int savedMin = PersistentSingleton<SDDataManager>.Instance.getInteger(employersRefreshTime.Substring(employersRefreshTime.Length - 2, 2));
        // A 00 slot is next due at minute 30; a 30 slot is due at the top of the next hour, which
        // is encoded as 0.
        if (savedMin == 0) {
            nextTime = 30;
        } else {
            nextTime = 0;
        }
        return nextTime;
    }

    public string getTimeDiff() {
        string timeDiff = string.Empty;

        int currMin = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Minute.ToString());
        int currSec = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().Second.ToString());

        // 0 stands for the top of the next hour, so it is counted as minute 60 to keep the
        // subtraction positive.
        int nextTime = (nextRefreshTime == 0) ? 60 : nextRefreshTime;
        // On a whole minute the remaining time is exact, e.g. nextTime 30 and minute 12 gives
        // "18:00".
        if (currSec == 0) {
            if (nextTime - currMin < 10) {
               timeDiff = "0" + (nextTime - currMin) + ":00";
            } else {
                timeDiff = (nextTime - currMin) + ":00";
            }
        } else {
            // Otherwise one minute is borrowed for the seconds: minute 12 and second 45 toward 30
            // gives 17 and 15, so "17:15". Toward 60, minute 52 and second 50 gives "07:10".
            if (nextTime - currMin - 1 < 10) {
               timeDiff += "0" + (nextTime - currMin - 1);
            } else {
               timeDiff += string.Empty + (nextTime - currMin - 1);
            }

            if (60 - currSec < 10) {
               timeDiff += ":0" + (60 - currSec);
            } else {
               timeDiff += ":" + (60 - currSec);
            }
        }

        // This is polled every frame from Update. It fires once the wall clock has moved past the
        // saved half-hour slot; the refresh then stores the current slot and moves nextRefreshTime
        // to the other half hour, which stops it firing again on the next frame.
        string currSlotStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHH") + ((currMin >= 30) ? "30" : "00");
        // Both strings are fixed-width digit strings, so ordinal order matches time order. If the
        // clock is moved backward, the comparison is not positive and no refresh happens.
        if (string.CompareOrdinal(currSlotStr, PlayerPrefs.GetString("employersRefreshTime", "197001010000")) > 0) {
            saveCurrentRefreshTime();
            refreshEmployers();

			// Closes an open detail view so it does not keep showing an employer that was just
			// replaced.
			if (heroInfo.gameObject.activeSelf)
            {
                heroInfo.closeBtnTapped();
            }
        }
        return timeDiff;
    }

    public void updateEmployersState() {
        // Moves the selection marker far off screen, so no slot appears selected after the list
        // changes.
        selectEffect.localPosition = new Vector3(-9999, 0, 0);

        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++) {
            hireItems[i].employerIndex = i;
            hireItems[i].updateEmployer();
        }

    }

    public void refreshEmployers() {
        // Uses month to second of the current time, so refreshes in different seconds give
        // different rolls.
        int seed = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));

        List<int> unlockedCareers = PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
        // 测试用
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
            unlockedCareers = new List<int>();
            // With the debug flag set, careers 0 to 8 are all offered regardless of progress.
            for (int careerIndex = 0; careerIndex < 9; careerIndex++) {
                unlockedCareers.Add(careerIndex);
            }
        }
        int unlockedCareersCount = unlockedCareers.Count;

        for (int i = 0; i < SDConstants.maxHireNumPerTime; i++) {
            // Reseeding per slot makes the career, level, id and exp rolls for slot i depend only
            // on the seed and i.
            Random.InitState(seed * 10 + i);
            int roleIndex = unlockedCareers[Random.Range(0, unlockedCareersCount)];
            int lv = getKnightRandomLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(roleIndex));

            // Packs career and level into the id, e.g. career 3 at level 2 gives 300000 plus a
            // value in 40000–59999.
            int id = 100000 * roleIndex + Random.Range(lv * 20000, (lv + 1) * 20000);

            int exp = getRandomExpByLevel(lv);

            PersistentSingleton<SDDataManager>.Instance.setEmployer(i, id, lv, exp, false);
        }

        nextRefreshTime = getNextRefreshTime();
        updateEmployersState();
    }

    /// <summary>
    /// Picks exp from a per-level range whose upper end is capped by the main castle level. Any
    /// level outside 1–5 gets 0.
    /// </summary>
    public int getRandomExpByLevel(int lv) {
        int practiseMoney = 0;
        int maxLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        // from 1 to maxLv, use arithmetic progression get total exp
        int practiseMax = ((maxLevel + 1) * maxLevel * 5) / 2;

        // Range upper bounds are exclusive. With castle level 10, practiseMax is 5·10·11/2 = 275,
        // so a level 1 roll falls in 0–274.
        if (lv == 1) {
            practiseMoney = UnityEngine.Random.Range(0, Mathf.Min(300, practiseMax));
        } else if (lv == 2) {
            practiseMoney = UnityEngine.Random.Range(50, Mathf.Min(500, practiseMax));
        } else if (lv == 3) {
            practiseMoney = UnityEngine.Random.Range(300, Mathf.Min(1000, practiseMax));
        } else if (lv == 4) {
            practiseMoney = UnityEngine.Random.Range(500, Mathf.Min(1500, practiseMax));
        } else if (lv == 5) {
            practiseMoney = UnityEngine.Random.Range(1000, Mathf.Min(2400, practiseMax));
        }
        return practiseMoney;
    }


    /// <summary>
    /// Reports whether id already appears among the employers stored before slot index.
    /// </summary>
    public bool checkHeroIdInEmployersTeam(int index, int id) {
        bool isDuplicate = false;

        for (int i = 0; i < index; i++) {
            if (PersistentSingleton<SDDataManager>.Instance.getEmployer(i).employerId == id) {
                isDuplicate = true;
                break;
            }
        }
        return isDuplicate;
    }

    /// <summary>
    /// Draws a level from 1 up to maxLevel, weighted by the normalised per-level weights.
    /// </summary>
    public int getKnightRandomLevel(int maxLevel) {
        // 测试用
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
            return Random.Range(0, 5) + 1;
        }
        int level = 0;

        //转换为当前可用的概率（满足概率之和为1）
        float getNewProb1 = getNewProb(1, maxLevel);
        float getNewProb2 = getNewProb(2, maxLevel);
        float getNewProb3 = getNewProb(3, maxLevel);
        float getNewProb4 = getNewProb(4, maxLevel);
        float getNewProb5 = getNewProb(5, maxLevel);

        knightLevelArr = new List<int>(100);
        // Each level gets the ceiling of its probability times 100 entries. For example, shares
        // 0.5, 0.3 and 0.2 give 50, 30 and 20 entries, and levels above maxLevel get none.
        for (int i = 0; i < (getNewProb1 * 100); i++) {
            knightLevelArr.Add(1);
        }
        for (int i = 0; i < (getNewProb2 * 100); i++) {
            knightLevelArr.Add(2);
        }
        for (int i = 0; i < (getNewProb3 * 100); i++) {
            knightLevelArr.Add(3);
        }
        for (int i = 0; i < (getNewProb4 * 100); i++) {
            knightLevelArr.Add(4);
        }
        for (int i = 0; i < (getNewProb5 * 100); i++) {
            knightLevelArr.Add(5);
        }

        // A uniform pick over the table, so each level's chance is its entry count divided by the
        // total.
        level = knightLevelArr[Random.Range(0, knightLevelArr.Count)];

        return level;
    }

	/// <summary>
	/// Maps a level to its raw weight; any index outside 1–5 falls back to the level 1 weight.
	/// </summary>
	public float getOldProb(int index)
    {
        if (index == 1)
        {
            return hireKnightLv1Prob;
        }
        else if (index == 2)
        {
            return hireKnightLv2Prob;
        }
        else if (index == 3)
        {
            return hireKnightLv3Prob;
        }
        else if (index == 4)
        {
            return hireKnightLv4Prob;
        }
        else if (index == 5)
        {
            return hireKnightLv5Prob;
        }
        else
        {
            return hireKnightLv1Prob;
        }
    }

	//index为要查找请求的概率项,
	//maxLevel为当前的最大职级
	//如果要获得的请求大于最大职级，返回0；
	//如果maxLevel=2,则等级1和等级2的概率之和为1；
	public float getNewProb(int index, int maxLevel)
    {
        float newProb = 0;
        float oldProb = getOldProb(index);
        if (index > maxLevel)
        {
            newProb = 0f;
            return newProb;
        }
        // A single allowed level takes all of the probability.
        if (maxLevel == 1)
        {
            newProb = 1f;
        }
        else if (maxLevel == 2)
        {
            // For example, with level 1 and level 2 weights of 0.6 and 0.2, levels 1 and 2 get
            // 0.75 and 0.25.
            newProb = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob);
        }
        else if (maxLevel == 3)
        {
            newProb = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob);
        }
        else if (maxLevel == 4)
        {
            newProb = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob + hireKnightLv4Prob);
        }
        else if (maxLevel == 5)
        {
            newProb = oldProb / (hireKnightLv1Prob + hireKnightLv2Prob + hireKnightLv3Prob + hireKnightLv4Prob + hireKnightLv5Prob);
        }
        return newProb;
    }

    public void showHireProb() {
    }

    /// <summary>
    /// The local heroInfo shadows the field. The panel fades in only when hidden, but it is
    /// re-initialised on every call.
    /// </summary>
    public void showHeroDetail() {
        if (!employerDetailPanel.gameObject.activeSelf) {
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(employerDetailPanel);
        }

        RTHeroInfo heroInfo = employerDetailPanel.GetComponent<RTHeroInfo>();
        heroInfo.initHeroInfoPanel();
    }

    /// <summary>
    /// Clears the hiring flag set in initHirePanel. It reinitialises the knight management panel
    /// only when the panel was opened from there.
    /// </summary>
    public void closeBtnTapped() {
        PersistentSingleton<SDGameManager>.Instance.isHireKnignt = false;
        if (PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel) {
            knightManagePanel.knightsInit(true);
            PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
        }

        // The league panel is optional; Unity's bool conversion skips it when unassigned or
        // destroyed.
        if (leaguePanel) {
            leaguePanel.showEmployers();
        }

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    /// <summary>
    /// Besides updating the text, getTimeDiff can trigger a refresh, so this per-frame call also
    /// drives the automatic half-hour refresh.
    /// </summary>
    void Update() {
        cdTimeText.text = getTimeDiff();
    }

    /// <summary>
    /// Same reset as the gem refresh but without any cost. The slot key is set to the current slot,
    /// so the countdown still ends at the same boundary.
    /// </summary>
    public void refreshKnights() {
        saveCurrentRefreshTime();
        refreshEmployers();
    }

    public void refreshByGemBtnTapped() {
        if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= 10) {
            // Takes 10 gems before regenerating; the saved slot stays the current one, so the next
            // free refresh time is unchanged.
            PersistentSingleton<SDDataManager>.Instance.ChangeGem(-10);

            saveCurrentRefreshTime();
            refreshEmployers();

        } else {
            string diamondNotEnoughStr = SDGameManager.T("DiamondNotEnough");
            // Shows the not-enough-gems message, then opens the store.
            SLPopoutController.CreatePopoutMessage(diamondNotEnoughStr, 901, null);
            playerInfoController.inPurchaseStoreBtnTapped();
        }
    }


    public void knightInfoBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightInfoPanel);
        RTKnightHireInfo knightInfo = knightInfoPanel.GetComponent<RTKnightHireInfo>();
        knightInfo.InitKnightHireInfoPanel();
    }

    public void showHeroesSelectPanel(int index) {
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        SDHeroesSelect selectInfo = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        // The slot index is set before heroesInit, so the selection list is built for that slot.
        selectInfo.index = index;
        selectInfo.heroesInit();
        selectInfo.resetScollViewPosition();

    }
}
