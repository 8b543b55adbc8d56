/*
 * Runs the knight training screen: the player picks one knight to level up and other knights to
 * consume, and the panel shows the coin price and experience gained, spends both, and plays a
 * level-up animation. chooseKnightToTrain fills the knight card and records its stats and power as
 * a baseline. pageController holds the consumed knights, and refreshTrainNumAndExp prices them
 * against the chosen knight's level. startTrainBtnTapped checks every precondition before
 * startTrain changes the saved data. IEAddExpAnim then animates the bar and shows a popup that
 * compares stats before and after.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RTTrainPanel : MonoBehaviour
{
    //item base info
    public RTTrainPageController pageController;
    /// <summary>
    /// Hashcode of the knight being trained; 0 means none is chosen, and startTrainBtnTapped
    /// refuses to train in that case.
    /// </summary>
    public int traiKnightHashcode;
    public int trainKnightStarNum;
    public int trainKnightLevel;

    /// <summary>
    /// Seconds for each half of the bar animation, so a full level costs twice this (1s at the
    /// default 0.5).
    /// </summary>
    public float EVERY_LEVEL_UP_TIME = 0.5f;

    public Transform emptyKnightPanel;
    public Transform trainKnightPanel;
    public CharacterModelController itemImg;
    public Image frameImg;
    public Image careerImg;
    public Text levelText;
    public Text nameText;
    /// <summary>
    /// Holds the knight's star number, not its level; every max-level lookup passes it to
    /// getMaxLvByRarity.
    /// </summary>
    public int itemLevel;
    /// <summary>
    /// Total accumulated experience of the chosen knight; startTrain reloads it from saved data
    /// after adding experience.
    /// </summary>
    public int itemExp;
    public Text expText;
    public Image expForeImg;
    /// <summary>
    /// Overlay shown while the training animation runs and hidden at the end of IEAddExpAnim.
    /// </summary>
    public Image blockImg;
    public Text maxlevelHintText;
    public Text trainNumText;
    public Text trainExpText;
    public Text trainPriceText;
    /// <summary>
    /// Coin cost computed by refreshTrainNumAndExp and deducted by startTrain.
    /// </summary>
    private int trainPrice;
    /// <summary>
    /// Stats and power snapshot taken when a knight is chosen, compared with afterTrainHero after a
    /// level-up.
    /// </summary>
    SDHero originTrainHero;
    int originPower;
    SDHero afterTrainHero;
    int afterTrainPower;
    public Transform fire1;
    public Transform fire2;
    public RTBasicRedDotController redDotController;
    /// <summary>
    /// Creates the two snapshot objects that readHeroData fills in; readHeroData writes into them
    /// rather than creating new ones.
    /// </summary>
    void Start()
    {
        originTrainHero = new SDHero();
        afterTrainHero = new SDHero();
    }

    /// <summary>
    /// Resets the panel to its empty state: no knight chosen, no consumed knights, zero price,
    /// empty-slot view and fire effects shown.
    /// </summary>
    public void initTrainPanel()
    {
        redDotController.hideRedDot();
        blockImg.gameObject.SetActive(false);
        traiKnightHashcode = 0;
        initTrainPriceAndExp();
        pageController.ItemsInit();
        trainKnightPanel.gameObject.SetActive(false);
        emptyKnightPanel.gameObject.SetActive(true);
        fire1.gameObject.SetActive(true);
        fire2.gameObject.SetActive(true);
    }

    public void initTrainPriceAndExp()
    {
        trainPrice = 0;
        trainPriceText.text = string.Empty + trainPrice;
        refreshTrainNumAndExp();
    }

    /// <summary>
    /// Sets the label to "exp/next" and scales the bar's x axis by their ratio, so 30 of 120 gives
    /// 0.25; the max-level paths pass (1,1) for a full bar.
    /// </summary>
    public void refreshProgressBar(int exp, int nextLvExp)
    {
        expText.text = exp + "/" + nextLvExp;
        float progress = (float)exp / (float)nextLvExp;
        this.expForeImg.transform.localScale = new Vector3(progress, 1, 1);
    }

    /// <summary>
    /// 训练选择的方法
    /// </summary>
    public void addKnightToTrain(int hashcode)
    {
        //添加到页面上
        pageController.addTrainKnight(hashcode);

        // Recalculates the price and experience text because the set of consumed knights has
        // changed.
        refreshTrainNumAndExp();
    }

    /// <summary>
    /// 刷新编队中训练消耗增长的经验值
    /// </summary>
    public void refreshTrainNumAndExp()
    {
        // Price is consumed count × tier rate × the chosen knight's level, with tier rates 5
        // (below 20), 30 (20–30), 50 (31–40), 80 (41–50) and 120 (above 50); for example 3 knights
        // at level 25 cost 3×30×25 = 2250.
        int trainNum = pageController.getAllTraiNum();
        int knightLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);

        //根据训练骑士等级调整价格
        if (knightLevel < 20)
        {
            trainPrice = trainNum * 5 * knightLevel;
        }
        else if (knightLevel <= 30)
        {
            trainPrice = trainNum * 30 * knightLevel;
        }
        else if (knightLevel <= 40)
        {
            trainPrice = trainNum * 50 * knightLevel;
        }
        else if (knightLevel <= 50)
        {
            trainPrice = trainNum * 80 * knightLevel;
        }
        else
        {
            trainPrice = trainNum * 120 * knightLevel;
        }

        // The experience shown comes from pageController for the chosen knight's level, so it can
        // change when the knight changes.
        trainPriceText.text = string.Empty + BigNumber.getBigNumber(trainPrice);
        trainExpText.text = SDGameManager.T("EXPToGet") + "<color=#DC9B3FFF>" + pageController.getAllTraiExp(knightLevel) + "</color>";
    }

    /// <summary>
    /// 提升等级的对象
    /// </summary>
    public void chooseKnightToTrain(int heroHashcode)
    {
        trainKnightPanel.gameObject.SetActive(true);
        emptyKnightPanel.gameObject.SetActive(false);
        // Gets the saved hero and its table row for the current star upgrade, which supplies star
        // number, name and base stats.
        var heroData = PersistentSingleton<SDDataManager> .Instance.GetHeroOwnedByHashcode(heroHashcode);
        int knightItemId = PersistentSingleton<SDDataManager> .Instance.getHeroIdByHashCode(heroHashcode);
        var dataFromTable = PersistentSingleton<SDDataManager> .Instance.GetHeroDataByID(knightItemId, heroData.starNumUpgradeTimes);
        // Captures the pre-training baseline into originTrainHero and originPower; the level-up
        // popup compares against this snapshot.
        readHeroData(heroHashcode);

        traiKnightHashcode = heroData.hashCode;
        trainKnightStarNum = dataFromTable.starNum;

        trainKnightLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(heroData.exp);

        itemLevel = dataFromTable.starNum;
        itemExp = heroData.exp;

        // The hero id divided by 100000 (integer division) gives the career index, used both for
        // the model and as the career icon index.
        SDConstants.CharacterAnimType knightCareerType = (SDConstants.CharacterAnimType)(heroData.id / 100000);
        itemImg.initCharacterModel(heroHashcode, knightCareerType, SDConstants.KNIGHTS_BIG_MODLE_RATIO);
        levelText.gameObject.SetActive(true);
        // Frame sprites are indexed from zero, so star number 1 uses element 0.
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBigFrameSps[dataFromTable.starNum - 1];

        careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)knightCareerType];
        levelText.text =
            SDGameManager.T("LV.")
            + PersistentSingleton<SDDataManager>.Instance.getLevelByExp(heroData.exp)
            + "/<color=#DC9B3FFF>" + PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel) + "</color>";

        // Draws the bar from the experience within the current level; if the knight is already
        // capped, this is overwritten with a full bar and the max-level text.
        refreshProgressBar(PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(itemExp), PersistentSingleton<SDDataManager>.Instance.getNextLvExp(itemExp));
        if (checkIfKnightUpToMaxLv(itemExp, itemLevel))
        {
            refreshProgressBar(1, 1);
            expText.text = SDGameManager.T("MAXLevel");
        }

        if (nameText)
        {
            nameText.text = SDGameManager.T(dataFromTable.name);
        }
    }

    /// <summary>
    /// Builds a hero snapshot from table stats plus potion bonuses at the level derived from
    /// current experience, and reads fight force from the data manager. isOrigin picks the before
    /// (true) or after (false) slot.
    /// </summary>
    public void readHeroData(int heroHashcode,bool isOrigin = true)
    {
        var heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
        int knightItemId = PersistentSingleton<SDDataManager>.Instance.getHeroIdByHashCode(heroHashcode);
        int kightCareerType = knightItemId / 100000; //职业id
        var dataFromTable = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(knightItemId, heroData.starNumUpgradeTimes);

        int hp = dataFromTable.hp + heroData.hpPotionAdd;
        int str = dataFromTable.str + heroData.strPotionAdd;
        int damage = dataFromTable.mgDamage + heroData.mgDamagePotionAdd;
        int mp = dataFromTable.mp + heroData.mpPotionAdd;
        int knightLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(heroData.exp);

        if (isOrigin)
        {
            originTrainHero.initHeroData((SDConstants.CareerType)kightCareerType,knightLevel,dataFromTable.starNum,hp,str,0,0,0,0,0,0,0,0,damage,0,mp,0,knightItemId,string.Empty);
            originTrainHero.addRelicEffect();
            originPower = PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(heroHashcode);

        }
        else
        {
            afterTrainHero.initHeroData((SDConstants.CareerType)kightCareerType, knightLevel, dataFromTable.starNum, hp, str, 0, 0, 0, 0, 0, 0, 0, 0, damage, 0, mp, 0, knightItemId, string.Empty);
            afterTrainPower = PersistentSingleton<SDDataManager>.Instance.getFightForceByHashcode(heroHashcode);
            afterTrainHero.addRelicEffect();
        }
    }

    /// <summary>
    /// Returns true once the level derived from exp reaches the cap for the star number held in
    /// itemLevel.
    /// </summary>
    public bool checkIfKnightUpToMaxLv(int exp, int lv)
    {
        if (PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp) >= PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 选择骑士按钮方法
    /// </summary>
    public void chooseKnightToTrainBtnTapped()
    {
        // Puts the game into knight-selection mode for training, then opens the selection panel
        // with its scroll reset. Any consumed knights and the price are cleared.
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = true;
        PersistentSingleton<SDGameManager>.Instance.knightSelectType = SDConstants.KnightSelectType.Train;
        pageController.heroesSelectPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(pageController.heroesSelectPanel);
        SDHeroesSelect heroSelect = pageController.heroesSelectPanel.GetComponent<SDHeroesSelect>();
        heroSelect.resetScollViewPosition();
        heroSelect.heroesInit();
        pageController.ItemsInit();
        initTrainPriceAndExp();
    }

    /// <summary>
    /// 关闭按钮的方法
    /// </summary>
    public void closeBtnTapped()
    {
        // Turns off the empty-slot view and fire effects, leaves selection mode and fades the
        // panel out.
        emptyKnightPanel.gameObject.SetActive(false);
        fire1.gameObject.SetActive(false);
        fire2.gameObject.SetActive(false);

        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = false;
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
    }

    /// <summary>
    /// Checks in this order: at least one consumed knight, enough coins for trainPrice, a chosen
    /// knight, and that knight below its level cap. Each failure shows its own message. If any
    /// consumed knight is in battle, training waits for the player to confirm.
    /// </summary>
    public void startTrainBtnTapped()
    {
        if (pageController.getAllTraiNum() == 0)
        {
            string popText = SDGameManager.T("SelectHelpTrainKnight");
            SLPopoutController.CreatePopoutMessage(popText, 901);
        }
        else
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= trainPrice)
            {
                if (traiKnightHashcode != 0)
                {
                    int maxLv = PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);

                    if (PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp) < maxLv)
                    {
                        if (checkConsumedKnightsInBattle() == true)
                        {
                            string popText = SDGameManager.T("KnightsInBattle");
                            SLPopoutController.CreatePopoutAlert(string.Empty, popText, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType a) =>
                            {
                                // Only the confirm action starts training; cancelling does
                                // nothing.
                                if (a == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                                {
                                    this.startTrain();
                                }
                            }, "con");
                        }
                        else
                        {
                            this.startTrain();
                        }
                    }
                    else
                    {
                        string popText = SDGameManager.T("MAXLevel");
                        SLPopoutController.CreatePopoutMessage(popText, 901);
                    }
                }
                else
                {
                    string popText = SDGameManager.T("SelectTrainKnight");
                    SLPopoutController.CreatePopoutMessage(popText, 901);
                }
            }
            else
            {
                string popText = SDGameManager.T("CoinsNotEnough");
                SLPopoutController.CreatePopoutMessage(popText, 901);
            }
        }
    }

    public bool checkConsumedKnightsInBattle()
    {
        return pageController.checkConsumedKnightsInBattle();
    }

    /// <summary>
    /// Shows the blocker and deducts coins, then computes the experience from the consumed knights
    /// at the current level and predicts the old and new levels. It then writes the experience to
    /// saved data, reloads itemExp and consumes the knights. The animation runs as a coroutine, so
    /// the method returns before it ends.
    /// </summary>
    public void startTrain()
    {
        blockImg.gameObject.SetActive(true);
        int lastLv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-trainPrice);
        // The experience is read from the consumed-knight list before consumeAllKnights runs on
        // it.
        int addExp = pageController.getAllTraiExp(lastLv);
        int oldLvNum = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp);
        int newLvNum = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(itemExp + addExp);
        // Experience is added to saved data here; the animation only shows it.
        PersistentSingleton<SDDataManager>.Instance.addKnightExp(traiKnightHashcode, addExp);
        itemExp = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(traiKnightHashcode).exp; //只获取经验

        // Logs an analytics event with the number of consumed knights.
        Umeng.Analytics.Event("TrainKnights", string.Empty + pageController.knightHashcodeArr.Count);
        pageController.consumeAllKnights();
        StartCoroutine(IEAddExpAnim(addExp, oldLvNum, newLvNum));
        PersistentSingleton<SDDataManager>.Instance.addTrainKnightNum();
    }

    //升级动画
    public IEnumerator IEAddExpAnim(int expAdd, int lastLv, int newLv)
    {
        if (newLv > lastLv)
        {
            // The target level is capped by star number, so overflowing experience does not
            // animate past the cap. For example, from level 2 to 5 the loop runs for i = 2, 3, 4
            // and shows LV.3, LV.4, LV.5.
            newLv = Mathf.Min(newLv, PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel));
            expText.gameObject.SetActive(false);
            for (int i = lastLv; i < newLv; i++)
            {
                this.expForeImg.transform.DOScale(new Vector3(1, 1, 1), EVERY_LEVEL_UP_TIME);
                yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
                this.expForeImg.transform.DOScale(new Vector3(0, 1, 1), EVERY_LEVEL_UP_TIME);
                yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
                levelText.text = SDGameManager.T("LV.") + (i + 1) + "/" + PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);
            }

            // Reads the stored experience again so the final bar reflects what addKnightExp saved.
            int exp = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(traiKnightHashcode).exp;
            float scale = (float)PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) / (float)PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
            this.expForeImg.transform.DOScale(new Vector3(scale, 1, 1), EVERY_LEVEL_UP_TIME);
            yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME); //因为动画效果
            expText.gameObject.SetActive(true);
            expText.text = PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) + "/" + PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
        }
        else
        {
            // No level gained: itemExp was already refreshed by startTrain, so the bar simply
            // moves to the new ratio.
            int exp = itemExp;
            float scale = (float)PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) / (float)PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
            this.expForeImg.transform.DOScale(new Vector3(scale, 1, 1), EVERY_LEVEL_UP_TIME);
            expText.text = PersistentSingleton<SDDataManager>.Instance.getCurrentLvExp(exp) + "/" + PersistentSingleton<SDDataManager>.Instance.getNextLvExp(exp);
            yield return new WaitForSeconds(EVERY_LEVEL_UP_TIME);
        }
        yield return new WaitForSeconds(0.3f);
        blockImg.gameObject.SetActive(false);

        int maxLv = PersistentSingleton<SDDataManager>.Instance.getMaxLvByRarity(itemLevel);

        if (newLv > lastLv)
        {
            // Because newLv was capped, reaching or passing the cap lands here; the bar is shown
            // full with the max-level text.
            if (newLv == maxLv)
            {
                SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("MAXLevel"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
                refreshProgressBar(1, 1);
                expText.text = SDGameManager.T("MAXLevel");
            }
            else
            {
                // Takes the post-training snapshot and diffs each stat against the baseline taken
                // when the knight was chosen.
                readHeroData(traiKnightHashcode, false);
                int lvup_hp = this.afterTrainHero.HP - this.originTrainHero.HP;
                int lvup_str = this.afterTrainHero.STR - this.originTrainHero.STR;
                int lvup_mana = this.afterTrainHero.MP - this.originTrainHero.MP;
                int lvup_mgDamage = this.afterTrainHero.MGDamage - this.originTrainHero.MGDamage;

                string beforTxtVal = this.originTrainHero.HP + "\n" + this.originTrainHero.MP + "\n" + this.originTrainHero.STR + "\n" + this.originTrainHero.MGDamage + "\n" +
                                     this.originPower;
                string afterTxtVal = getTextColor(lvup_hp, this.afterTrainHero.HP) + "\n" +
                                   getTextColor(lvup_mana, this.afterTrainHero.MP) + "\n" +
                                   getTextColor(lvup_str, this.afterTrainHero.STR) + "\n" +
                                   getTextColor(lvup_mgDamage, this.afterTrainHero.MGDamage) + "\n" +
                                   getTextColor(1, this.afterTrainPower);

                SLPopoutController.CreateTrainLvUpPopoutAlert(string.Empty, beforTxtVal, afterTxtVal, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, "Windows/PopoutTrainConfirmCon");


            }
        }
        else
        {
            // Without a level-up, only the experience gained is reported.
            string popText = SDGameManager.T("EXP") + "+" + expAdd;
            SLPopoutController.CreatePopoutAlert(string.Empty, popText, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
        }

    }

    /// <summary>
    /// Wraps the value in a colour tag when its increase is positive; zero or negative values come
    /// back as plain text.
    /// </summary>
    public string getTextColor(int addNum, int num)
    {
        string addStr = string.Empty;
        if (addNum > 0)
        {
            addStr = "<color=#68C26CFF>" + num + "</color>";
        }
        else
        {
            addStr = string.Empty + num;
        }
        return addStr;
    }

    /// <summary>
    /// 最大等级描述
    /// </summary>
    public void createMaxLvInfoPopout()
    {
        // Builds five hint lines that pair star counts 1 to 5 with the level values 20 to 60
        // written into the text, then adds a greyed higher-star hint.
        string textTitle = SDGameManager.T("");
        string textInfo = string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 1, "<color=#e59223> 20</color>") + "\n";
        textInfo = textInfo + (string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 2, "<color=#e59223> 30</color>")) + "\n";
        textInfo = textInfo + (string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 3, "<color=#e59223> 40</color>")) + "\n";
        textInfo = textInfo + (string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 4, "<color=#e59223> 50</color>")) + "\n";
        textInfo = textInfo + (string.Format(SDGameManager.T("KNIGHT_MAXLV_HINT"), 5, "<color=#e59223> 60</color>")) + "\n\n";
        textInfo = textInfo + "<color=#C9C9C9>" + SDGameManager.T("HigherStarHINT") + "</color>";

        SLPopoutController.CreateForgeUnlockPopoutAlert(textTitle, textInfo, 902, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, null, "Windows/PopoutForgeUnlockConfirmCon");
    }


}
