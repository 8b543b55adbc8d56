/*
 * Main dispatch screen. initDispatchPanel shows the jobs tutorial once, credits materials earned
 * while offline, redraws the totals, initialises the three mine missions and then shows each
 * mine's speed. It also opens the exchange panel with a fresh ratio and type.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTDispatchPanel : MonoBehaviour {
    public Text woodNumText;
    public Text stoneNumText;
    public Text copperNumText;
    public Text woodSpeedText;
    public Text stoneSpeedText;
    public Text copperSpeedText;
    public RTDispatchMission woodMission;
    public RTDispatchMission stoneMission;
    public RTDispatchMission copperMission;
    public RTDispatchExchange exchangePanel;

    public ScrollRect scrollRect;

    public RTBasicRedDotController redDotController;
    public RTBasicRedDotController redDotExchangeController;
    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;
	// Use this for initialization
	void Start () {
	
	}
    public void checkTut() {
        // The flag is set before the tutorial starts, so the tutorial shows only the first time
        // this panel opens on this device.
        if(PlayerPrefs.GetInt("tut_jobs",0)==0)
        {
            PlayerPrefs.SetInt("tut_jobs",1);
            popoutIntro.StartTut(tutsManager.tut_jobs);
        }
    }
    public void initDispatchPanel() {
        checkTut();
        redDotController.hideRedDot();
        redDotExchangeController.CheckRedDot();
        // Offline gains are credited before the totals are drawn so the labels include them.
        updateMaterialNum();
        refreshMaterialNum();
        woodMission.initDispatchMissionPanel();
        stoneMission.initDispatchMissionPanel();
        copperMission.initDispatchMissionPanel();
        // Runs after the missions' init because it reads each mission's currentLevel, which their
        // refresh sets.
        refreshMaterialSpeed();
    }
    public void resetScollViewPosition() {
        scrollRect.content.localPosition = Vector3.zero;
    }
    public void updateMaterialNum() {
        // Offline gain is speed × seconds for each material: 2 wood per second over 3600 seconds
        // adds 7200 wood. When all three speeds are 0 nothing is added, but the time is still
        // stored.
        int seconds= PersistentSingleton<SDDataManager>.Instance.getOfflineSeconds();
        int woodSpeed = PersistentSingleton<SDDataManager>.Instance.getWoodMineSpeed();
        int stoneSpeed = PersistentSingleton<SDDataManager>.Instance.getStoneMineSpeed();
        int copperSpeed = PersistentSingleton<SDDataManager>.Instance.getCopperMineSpeed();
        if (woodSpeed != 0 || stoneSpeed != 0 || copperSpeed != 0) {
            PersistentSingleton<SDDataManager>.Instance.changeWoodNum(woodSpeed * seconds);
            PersistentSingleton<SDDataManager>.Instance.changeStoneNum(stoneSpeed * seconds);
            PersistentSingleton<SDDataManager>.Instance.changeCopperNum(copperSpeed * seconds);
        }
        // Saves the current time under "lastDispatchCalculateTime" after crediting.
        string lastDispatchCalculateTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString();
        PlayerPrefs.SetString("lastDispatchCalculateTime", lastDispatchCalculateTime);

    }
    public void refreshMaterialNum() {
        woodNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getWoodNum());
        stoneNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getStoneNum());
        copperNumText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.getCopperNum());

    }
    public void refreshMaterialSpeed() {
        woodSpeedText.text = woodMission.getAddSpeed(woodMission.currentLevel) + "/s";
        stoneSpeedText.text = stoneMission.getAddSpeed(stoneMission.currentLevel) + "/s";
        copperSpeedText.text = copperMission.getAddSpeed(copperMission.currentLevel) + "/s";
    }
    public void closeBtnTapped() {

        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);

    }
    public void exchangeBtnTapped() {
        redDotExchangeController.hideRedDot();
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(exchangePanel.transform);
        // The exchange always opens at ratio 1 on the first tab (index 0) before it builds its
        // slots.
        exchangePanel.ratio = 1;
        exchangePanel.currentTypeIndex = 0;
        exchangePanel.initDispatchExchange();
    }
}
