/*
 * Runs one mine (wood, stone or copper, picked by mineType) in the dispatch screen. The mine's
 * level lives in SDDataManager; the refresh method for the mine type reads it into currentLevel,
 * switches between the locked and unlocked panels and caches the upgrade price that
 * upgradeBtnTapped charges. Unlocking and upgrading both spend coins and call the same level-up
 * method, then refresh. Once per second Update adds materialAddNumPerSecond times the level to the
 * stored amount, plays a floating "+N" text and asks the owning RTDispatchPanel to redraw its
 * totals. Hero slot taps set selection state on SDGameManager and open either the hero picker or a
 * hero's detail.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTDispatchMission : MonoBehaviour {
    public Transform lockedPanel;
    public Transform unlockedPanel;
    public SDConstants.MineType mineType;
    /// <summary>
    /// Highest passed level the player needs before the unlock button takes coins.
    /// </summary>
    public int unlockedLevel=1;
    /// <summary>
    /// Coin cost to unlock; it is also the base of every upgrade price.
    /// </summary>
    public int unlockPrice=50;
    /// <summary>
    /// Set only by the refresh methods from currentLevel, so one of them must run before an upgrade
    /// tap charges the right amount.
    /// </summary>
    private int upgradePrice;
    public int maxLevel=30;
    /// <summary>
    /// Mirror of the stored mine level; 0 means locked.
    /// </summary>
    public int currentLevel=0;
    public Text unlockConditionText;
    public Text unlockPriceText;
    public Text materialAddSpeedText;
    public Text currMaterialAddText;
    public Text upgradePriceText;
    public Text nextLevelSpeedText;
    public int materialAddNumPerSecond = 1;

    public Transform upgradeBtn;
    /// <summary>
    /// Hero hashcode per slot. A 0 marks an empty slot, which opens the picker instead of the
    /// detail panel.
    /// </summary>
    public int[] heroesHashcode;
    public Transform heroesSelectPanel;
    public Transform heroDetailPanel;
    public CharacterModelController imgHero1;
    public CharacterModelController imgHero2;
    public CharacterModelController imgHero3;

    public RTDispatchPanel dispatchPanel;
    public Transform animTextPos;
    public Text animText;
    /// <summary>
    /// Countdown for the once-per-second material tick. It starts at 0, so the first tick happens
    /// on the first frame.
    /// </summary>
    private float t;
    void Start () {
	
	}
    public void initDispatchMissionPanel() {
        if (mineType == SDConstants.MineType.WoodMine) {
            refreshWoodMineState();
        } else if (mineType == SDConstants.MineType.StoneMine) {
            refreshStoneMineState();
        }else if(mineType== SDConstants.MineType.CopperMine) {
            refreshCopperMineState();
        }
    }
    public void unlockBtnTapped() {
        // The pass-level check comes first, so a player short on both level and coins sees only
        // the level message.
        if (PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() < unlockedLevel) {
            string message = string.Format(SDGameManager.T("PassLevelMsg"), unlockedLevel);
            SLPopoutController.CreatePopoutMessage(message, 901);
            return;
        }
        if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < unlockPrice) {
            string message = SDGameManager.T("CoinsNotEnough");
            SLPopoutController.CreatePopoutMessage(message, 901);
        }
        else {
            // Unlocking reuses the upgrade call. It raises the stored level from 0 to 1, and the
            // refresh then shows the unlocked panel.
            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-unlockPrice);
            if (mineType == SDConstants.MineType.WoodMine) {
                PersistentSingleton<SDDataManager>.Instance.upgradeWoodMineLv();
                refreshWoodMineState();
            }
            else if (mineType == SDConstants.MineType.StoneMine) {
                PersistentSingleton<SDDataManager>.Instance.upgradeStoneMineLv();
                refreshStoneMineState();
            }else if (mineType == SDConstants.MineType.CopperMine) {
                PersistentSingleton<SDDataManager>.Instance.upgradeCopperMineLv();
                refreshCopperMineState();
            }
            string message = SDGameManager.T("UnlockSuccess");
            SLPopoutController.CreatePopoutMessage(message, 901);
        }
    }
    public void showMaxLevelPopout() {
        string message = SDGameManager.T("MAXLevel");
        SLPopoutController.CreatePopoutMessage(message, 901);
    }
    public void upgradeBtnTapped() {
        // At maxLevel the button is normally hidden by refreshUpgradeBtnState, but this guard
        // still stops a tap.
        if (currentLevel >= maxLevel) {
            showMaxLevelPopout();
            return;
        }
       if (PersistentSingleton<SDDataManager>.Instance.GetCoin() < upgradePrice)
        {
            string message = SDGameManager.T("CoinsNotEnough");
            SLPopoutController.CreatePopoutMessage(message, 901);
        }
        else
        {
            // Coins are taken before the level rises; the refresh afterwards recomputes
            // upgradePrice for the new level.
            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-upgradePrice);
            if (mineType == SDConstants.MineType.WoodMine)
            {
                PersistentSingleton<SDDataManager>.Instance.upgradeWoodMineLv();
                refreshWoodMineState();
            }
            else if (mineType == SDConstants.MineType.StoneMine)
            {
                PersistentSingleton<SDDataManager>.Instance.upgradeStoneMineLv();
                refreshStoneMineState();
            }
            else if (mineType == SDConstants.MineType.CopperMine) {
                PersistentSingleton<SDDataManager>.Instance.upgradeCopperMineLv();
                refreshCopperMineState();
            }
            string message = SDGameManager.T("UpgradeSuccess");
            SLPopoutController.CreatePopoutMessage(message, 901);
        }
    }
    public void refreshWoodMineState() {
        currentLevel=PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
        // Level 0 shows the locked panel with the pass-level condition and the unlock price. Any
        // higher level shows the current speed, the price of the next upgrade and the upgrade
        // button. The stone and copper versions below differ only in which stored level they read.
        if (currentLevel == 0)
        {
            lockedPanel.gameObject.SetActive(true);
            unlockedPanel.gameObject.SetActive(false);
            string s = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
            unlockConditionText.text = s;
            unlockPriceText.text = unlockPrice + string.Empty;
        }
        else
        {
            lockedPanel.gameObject.SetActive(false);
            unlockedPanel.gameObject.SetActive(true);
            materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";
            upgradePrice=getUpgradePriceByLevel(currentLevel);
            upgradePriceText.text = BigNumber.getBigNumber(upgradePrice) + string.Empty;
            // Both speed labels show the same text.
            currMaterialAddText.text = materialAddSpeedText.text;
            refreshUpgradeBtnState();
        }
    }
    public void refreshUpgradeBtnState() {
        // At maxLevel the upgrade button is hidden and the next-speed label is left as it was.
        if (currentLevel >= maxLevel) {
            upgradeBtn.gameObject.SetActive(false);
        }
        else
        {
            upgradeBtn.gameObject.SetActive(true);
            nextLevelSpeedText.text = "+" + getAddSpeed(currentLevel + 1) + "/s";
        }
    }
    /// <summary>
    /// Linear in level: with materialAddNumPerSecond at 1, level 5 gives 5 per second and level 0
    /// gives 0. RTDispatchPanel also uses this for its speed labels.
    /// </summary>
    public int getAddSpeed(int level) {
        int s=0;
        s = materialAddNumPerSecond * level;
        return s;
    }
    public void refreshStoneMineState()
    {
        currentLevel = PersistentSingleton<SDDataManager>.Instance.getStoneMineLv();
        if (currentLevel == 0)
        {
            lockedPanel.gameObject.SetActive(true);
            unlockedPanel.gameObject.SetActive(false);
            string s = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
            unlockConditionText.text = s;
            unlockPriceText.text = unlockPrice + string.Empty;
        }
        else
        {
            lockedPanel.gameObject.SetActive(false);
            unlockedPanel.gameObject.SetActive(true);
            materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";
            upgradePrice = getUpgradePriceByLevel(currentLevel);
            upgradePriceText.text = BigNumber.getBigNumber(upgradePrice) + string.Empty;
            currMaterialAddText.text = materialAddSpeedText.text;
            refreshUpgradeBtnState();
        }
    }
    public void refreshCopperMineState() {
        currentLevel = PersistentSingleton<SDDataManager>.Instance.getCopperMineLv();
        if (currentLevel == 0) {
            lockedPanel.gameObject.SetActive(true);
            unlockedPanel.gameObject.SetActive(false);
            string s = string.Format(SDGameManager.T("PassLevel"), unlockedLevel);
            unlockConditionText.text = s;
            unlockPriceText.text = unlockPrice + string.Empty;
        }
        else {
            lockedPanel.gameObject.SetActive(false);
            unlockedPanel.gameObject.SetActive(true);
            materialAddSpeedText.text = "+" + getAddSpeed(currentLevel) + "/s";
            upgradePrice = getUpgradePriceByLevel(currentLevel);
            upgradePriceText.text = BigNumber.getBigNumber(upgradePrice) + string.Empty;
            currMaterialAddText.text = materialAddSpeedText.text;
            refreshUpgradeBtnState();
        }
    }
    /// <summary>
    /// Cubic growth from unlockPrice. With unlockPrice 50, level 1 costs 50 × 2³ = 400, level 2
    /// costs 50 × 3³ = 1350, and level 29 costs 50 × 30³ = 1,350,000. Mathf.Pow returns a float,
    /// which is cast to int before the multiply.
    /// </summary>
    public int getUpgradePriceByLevel(int lv) {
        int price=0;
        price = unlockPrice * (int)Mathf.Pow((lv + 1), 3);
        return price;
    }
    public void heroBtnTapped(int index) {
        // These four values tell the shared hero picker that the choice is for this mine's team
        // slot, so they must be set before either panel opens.
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.Dispatch;
        PersistentSingleton<SDGameManager>.Instance.currentHeroTeamIndex = index;
        PersistentSingleton<SDGameManager>.Instance.currentMineType = mineType;
        if (heroesHashcode[index] == 0)
        {
            showHeroesSelectPanel(index);
        }
        else
        {
            // For a filled slot, the picker's detail panel is faded in if hidden and loaded with
            // the hashcode stored for this mine's team index.
            SDHeroesSelect sDHeroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
            if (sDHeroesSelect) {
                SDHeroDetail sDHeroDetail = sDHeroesSelect.heroDetail.GetComponent<SDHeroDetail>();
                if (!sDHeroesSelect.heroDetail.gameObject.activeSelf) {
                    PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(sDHeroesSelect.heroDetail);
                }
                // Reads the hashcode from SDDataManager rather than from heroesHashcode.
                int heroHashCode = getHeroHashcodeByTeamIndex(index);
                sDHeroDetail.InitHeroDetailPanel(heroHashCode);
            }
            
        }
    }
    /// <summary>
    /// Returns 0 when mineType is none of the three mines.
    /// </summary>
    public int getHeroHashcodeByTeamIndex(int index) {
        int heroHashCode = 0;
        if (mineType == SDConstants.MineType.WoodMine)
        {
            heroHashCode = PersistentSingleton<SDDataManager>.Instance.getWoodTeamHashcodeByIndex(index);
        }
        else if (mineType == SDConstants.MineType.StoneMine)
        {
            heroHashCode = PersistentSingleton<SDDataManager>.Instance.getStoneTeamHashcodeByIndex(index);
        }else if (mineType == SDConstants.MineType.CopperMine) {
            heroHashCode = PersistentSingleton<SDDataManager>.Instance.getCopperTeamHashcodeByIndex(index);
        }
        return heroHashCode;
    }
    public void showHeroesSelectPanel(int index) {
        // Scale is forced to one before the fade-in so the panel appears at full size. The picker
        // then learns the slot index, rebuilds its list and scrolls back to the start.
        heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
        SDHeroesSelect sDHeroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect>();
        sDHeroesSelect.index = index;
        sDHeroesSelect.heroesInit();
        sDHeroesSelect.resetScollViewPosition();
    }
    public void setHeroImg(int index,int hashcode) {
        int heroId = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(hashcode);
        // Integer division picks the animation type from the hero id: id 200123 gives 2. Only
        // slots 0 to 2 have a model; other indices do nothing.
        SDConstants.CharacterAnimType t = (SDConstants.CharacterAnimType)(heroId / 100000);
        if (index == 0)
        {
            imgHero1.initCharacterModel(hashcode, t, SDConstants.KNIGHTS_MODLE_RATIO);
        }
        else if (index == 1)
        {
            imgHero2.initCharacterModel(hashcode, t, SDConstants.KNIGHTS_MODLE_RATIO);
        }
        else if (index == 2)
        {
            imgHero3.initCharacterModel(hashcode, t, SDConstants.KNIGHTS_MODLE_RATIO);
        }
    }
    public void setHeroImgEmpty(int index) {
        if (index == 0)
        {
            imgHero1.setEmptyCharacterModel();
        }
        else if (index == 1)
        {
            imgHero2.setEmptyCharacterModel();
        }
        else if (index == 2)
        {
            imgHero3.setEmptyCharacterModel();
        }
    }
    private void addWoodEvent() {
        // The amount is the same product as getAddSpeed(currentLevel), added once per tick. The
        // three add methods differ only in the material they change and the label text.
        string info = "+" + materialAddNumPerSecond * currentLevel + SDGameManager.T("Wood");
        showTextAnim(info);
        PersistentSingleton<SDDataManager>.Instance.changeWoodNum(materialAddNumPerSecond * currentLevel);
        // The panel's totals are redrawn straight away so the new amount shows without waiting for
        // the panel's own refresh.
        dispatchPanel.refreshMaterialNum();
    }
    private void addStoneEvent() {
        string info = "+" + materialAddNumPerSecond * currentLevel + SDGameManager.T("Stone");
        showTextAnim(info);
        PersistentSingleton<SDDataManager>.Instance.changeStoneNum(materialAddNumPerSecond * currentLevel);
        dispatchPanel.refreshMaterialNum();
    }
    private void addCopperEvent() {
        string info = "+" + materialAddNumPerSecond * currentLevel +SDGameManager.T("Copper");
        showTextAnim(info);
        PersistentSingleton<SDDataManager>.Instance.changeCopperNum(materialAddNumPerSecond * currentLevel);
        dispatchPanel.refreshMaterialNum();
    }
    public void showTextAnim(string s)
    {
        animText.text = s;
        // Position and alpha are reset before the new tweens start, so each tick restarts the text
        // fully opaque at the anchor. The text then fades out and rises 20 units over 0.8 seconds,
        // finishing before the next one-second tick.
        animText.transform.localPosition = animTextPos.localPosition;
        Color c=animText.color;
        c.a = 1;
        animText.color = c;
        animText.DOFade(0,  0.8f);
        animText.transform.DOLocalMove(animTextPos.localPosition+new Vector3(0, 20, 0),  0.8f);
    }
    void Update () {
        t -= Time.deltaTime;
        if (t <= 0) {
            // Reset to one second, so a frame longer than a second still adds only one tick's
            // worth.
            t = 1;
            addMaterial();
            return;
        }
    }
    public void addMaterial() {
        // A mineType other than the three mines adds nothing.
        if (mineType == SDConstants.MineType.WoodMine) {
            addWoodEvent();
        }
        else if (mineType == SDConstants.MineType.StoneMine) {
            addStoneEvent();
        }
        else if (mineType == SDConstants.MineType.CopperMine) {
            addCopperEvent();
        }
    }
}
