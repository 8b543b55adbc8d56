/*
 * Drives the knight star-up screen. A knight picked from the selection panel is loaded by hash
 * code, and its current stats and its stats one star-upgrade later are built into two SDHero
 * objects. The screen then shows the stat change, the skills at the next star and the badge
 * material cost. The train button checks the selection, the five-star cap and the owned badge
 * count, then spends the badges, bumps the hero's upgrade counter, shows the before/after popup
 * and reloads the same knight. Start creates both SDHero objects, and initStarUpPanel returns the
 * screen to its empty state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The selection and cost fields are shared between steps. traiKnightHashcode, itemLevel and the
/// badge fields are written by chooseKnightToTrain and setupBadgeByCurrStarNum, and read later by
/// startTrainBtnTapped. So the train button acts on the knight that was loaded last.
/// </summary>
public class RTStarUpPanel : MonoBehaviour
{
    //训练的骑士hash值
    public int traiKnightHashcode = 0;

    //空骑士的面板
    public Transform emptyKnightPanel;
    //训练骑士的面板
    public Transform trainKnightPanel;

    //训练界面显示的模型图片
    public CharacterModelController itemImg;
	//品质框
	public Image frameImg;

	//职业
	public Image careerImg;
    //骑士等级文本
    public Text levelText;
    //骑士名称文本
    public Text nameText;
    //提示文本
    public Text hintText;
    //骑士星级
    public int itemLevel = 0;
    //遮盖图片，当特效放完的时候，显示遮盖图片，不允许用户点击
    public Image blockImg;           
    //训练前的骑士属性
    SDHero originTrainHero;
    //训练前的战斗力
    int originPower = 0;
    //训练后的骑士属性
    SDHero afterTrainHero;
    //训练后的战斗力
    int afterTrainPower = 0; 

    //星级火焰
    public Transform fire1;
    /// <summary>
    /// closeBtnTapped hides both flames and initStarUpPanel shows them again.
    /// </summary>
    public Transform fire2;

    //选择骑士界面的panel
    public Transform heroesSelectPanel;

    //============升星需要的================
    public Transform knightStarUpPanel;                                                    //x星骑士升星的板子
    public SDSkillPanelController skillPanelController; //技能展示板子控制器
    /// <summary>
    /// Rebuilt by addSkillByCareerType for each chosen knight and handed to skillPanelController.
    /// It holds the skills at the next star, not the current one.
    /// </summary>
    public List<string> skills;                       //需要展示的技能图片的id
    private const string emptyImagePath = "Sprites/empty";  //没有技能时候的空图片

    /// <summary>
    /// Shown only when the knight goes from one star to two; chooseKnightToTrain toggles it.
    /// </summary>
    public Text newSkill2;       //第二技能
    /// <summary>
    /// Shown only when the knight goes from two stars to three.
    /// </summary>
    public Text newSkill3;       //第三技能

    /// <summary>
    /// Each stat has a before text (1) and an after text (2). setupPropChange fills them from
    /// originTrainHero and afterTrainHero.
    /// </summary>
    public Text hp1;      //生命值
    public Text hp2;

    public Text mp1;       //魔力
    public Text mp2;

    public Text atk1;      //物理攻击
    public Text atk2;

    public Text mgDmg1;     //魔法攻击
    public Text mgDmg2;

    //材料
    public int badgeId = 0;
    public Image badgeImg;
    public Text badgeName;
    //材料需求数量
    public int badgeReqNum = 0;
    public Text badgeReqNumText;
    //持有的勋章数量
    public int badgeOwnNum = 0;
    public Text badgeOwnNumText;

    #region 初始化
    /// <summary>
    /// Both SDHero objects are null until this runs. readHeroData only reinitialises these two
    /// instances and does not create new ones.
    /// </summary>
    void Start()
    {
        originTrainHero = new SDHero();
        afterTrainHero = new SDHero();
    }

    /// <summary>
    /// Returns to the no-knight state. It clears the selection so training is refused, swaps to the
    /// empty panel and hides the star-up details in favor of the hint. It also re-shows the flames
    /// that closeBtnTapped hid.
    /// </summary>
    public void initStarUpPanel()
    {
        blockImg.gameObject.SetActive(false);

        traiKnightHashcode = 0;
        trainKnightPanel.gameObject.SetActive(false);
        emptyKnightPanel.gameObject.SetActive(true);

        //隐藏这俩
        knightStarUpPanel.gameObject.SetActive(false);
        hintText.gameObject.SetActive(true);

        fire1.gameObject.SetActive(true);
        fire2.gameObject.SetActive(true);
    }

    /// <summary>
    /// 根据英雄当前星级(不是训练星数),获取相应材料id和数量
    /// </summary>
    /// <param name="starNum"></param>
    public void setupBadgeByCurrStarNum(int starNum)
    {
        //根据策划表
        //10021 1--2, 注意：不是x星骑士训练时候需要的数量
        //10022 2--3
        //10023 3--4
        //10024 4--5
        badgeId = 10020 + starNum;

        //星级和所需数量
        //1--2   20
        //2--3   80
        //3--4   150
        //4--5   300
        badgeReqNum = 20;
        // Any starNum other than 2, 3 or 4 keeps 20, so 1 and out-of-range values share the first
        // tier. For example, starNum 3 gives badgeId 10023 and badgeReqNum 150.
        if (starNum == 2)
        {
            badgeReqNum = 80;
        }
        if (starNum == 3)
        {
            badgeReqNum = 150;
        }
        if (starNum == 4)
        {
            badgeReqNum = 300;
        }

        //读取勋章相关信息
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("material");
        // Scans the material table for the row with badgeId. If no row matches, the image, the
        // texts and badgeOwnNum keep the values from the previous knight.
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == badgeId)
            {
                // badgeOwnNum is refreshed only inside this match, and startTrainBtnTapped
                // compares it with badgeReqNum. getTextColor below receives badgeReqNum as the
                // difference, so with any positive requirement the owned count is wrapped in the
                // color tag.
                badgeImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + badgeId);
                //当前拥有的
                badgeOwnNum = SDDataManager.Instance.getMaterialNum(badgeId);
                //需要的数量
                badgeReqNumText.text = "X" + badgeReqNum;
                //拥有的数量
                badgeOwnNumText.text = string.Format(SDGameManager.T("MaterialNumOwned"),
                                                     getTextColor(badgeReqNum, badgeOwnNum));

                //勋章名称
                badgeName.text = SDGameManager.T(gInfo["name"]);

                // Stops at the first matching row, so later rows with the same id are ignored.
                break;
            }
        }
    }

    /// <summary>
    /// 设置属性变化
    /// </summary>
    public void setupPropChange()
    {
        // Both heroes must already be filled by readHeroData, which is why chooseKnightToTrain
        // calls this last.
        hp1.text = "" + originTrainHero.HP;
        hp2.text = "" + afterTrainHero.HP;

        mp1.text = "" + originTrainHero.MP;
        mp2.text = "" + afterTrainHero.MP;

        atk1.text = "" + originTrainHero.STR;
        atk2.text = "" + afterTrainHero.STR;

        mgDmg1.text = "" + originTrainHero.MGDamage;
        mgDmg2.text = "" + afterTrainHero.MGDamage;
    }
    #endregion

    #region 业务逻辑
    /// <summary>
    /// 选择一个骑士进行训练
    /// </summary>
    /// <param name="heroHashcode">英雄的hash值</param>
    public void chooseKnightToTrain(int heroHashcode)
    {
        // For a knight at five stars or more the list stays empty here. Otherwise
        // addSkillByCareerType replaces it again below.
        skills = new List<string>();

        trainKnightPanel.gameObject.SetActive(true);
        emptyKnightPanel.gameObject.SetActive(false);

        //读取骑士数据
        GameDataEditor.GDEHeroData heroData = SDDataManager.Instance.GetHeroOwnedByHashcode(heroHashcode);
        int id = SDDataManager.Instance.getHeroIdByHashCode(heroHashcode);
        SDDataManager.ROHeroData roData;
        // The row is chosen by the hero id together with the number of star upgrades the hero has
        // had, so roData.starNum is the current star count.
        roData = SDDataManager.Instance.GetHeroDataByID(id, heroData.starNumUpgradeTimes);

        //读取骑士训练前和训练后的数值
        readHeroData(heroHashcode);
        // The origin copy is read before the after-training copy. Both must be filled before
        // initSkillPanel and setupPropChange below read them.
        readHeroData(heroHashcode, false);

        //保存当前骑士的hashcode值
        traiKnightHashcode = heroData.hashCode;
        // Stored for the five-star check in startTrainBtnTapped and for the max-level lookups.
        itemLevel = roData.starNum;

        // Integer division by 100000 keeps the leading digits of the id; for example, an id of
        // 302001 gives 3. The result picks both the model's anim type and the career icon index.
        SDConstants.CharacterAnimType characterAnimType = (SDConstants.CharacterAnimType)(heroData.id / 100000);
        itemImg.initCharacterModel(heroHashcode, characterAnimType, SDConstants.KNIGHTS_BIG_MODLE_RATIO);

        levelText.gameObject.SetActive(true);

		
		// Star count n uses frame entry n-1, so starNum is expected to be at least 1.
		frameImg.sprite = SLEffectManager.Instance.rarityBigFrameSps[roData.starNum-1];

		careerImg.sprite = SLEffectManager.Instance.careerIconSps[(int)characterAnimType];

		// Shows the level derived from experience over the max level for this star count, with the
		// max part inside a color tag.
		levelText .text = SDGameManager.T("LV.") + SDDataManager.Instance.getLevelByExp(heroData.exp) + "/<color=#DC9B3FFF>" +  SDDataManager.Instance.getMaxLvByRarity(itemLevel)+"</color>" ; 
        //设置名称
        if (nameText)
        {
            nameText.text = SDGameManager.T(roData.name);
        }

        // At five stars there is no next step, so only the hint is shown and the badge fields are
        // not recomputed. startTrainBtnTapped relies on itemLevel to stop training in this case.
        if (roData.starNum >= 5)
        {
            //隐藏星级展示界面
            knightStarUpPanel.gameObject.SetActive(false);
            //提示语
            hintText.gameObject.SetActive(true);
        }
        else
        {
            //生成技能
            addSkillByCareerType(id / 100000, roData.starNum + 1);
            //显示升星界面
            knightStarUpPanel.gameObject.SetActive(true);

            //初始化技能面板
            skillPanelController.initSkillPanel(skills, afterTrainHero);

            //判断那块新开的
            if (roData.starNum == 1)
            {
                // Going from one star to two unlocks the second skill, and from two to three the
                // third. Higher steps open no new skill slot.
                newSkill2.gameObject.SetActive(true);
                newSkill3.gameObject.SetActive(false);
            }
            else if (roData.starNum == 2)
            {
                newSkill2.gameObject.SetActive(false);
                newSkill3.gameObject.SetActive(true);
            }
            else
            {
                newSkill2.gameObject.SetActive(false);
                newSkill3.gameObject.SetActive(false);
            }
            //隐藏提示语
            hintText.gameObject.SetActive(false);

            //根据星级获取相应材料数量
            setupBadgeByCurrStarNum(roData.starNum);

            //属性变化
            setupPropChange();
        }
    }

    /// <summary>
    /// 读取骑士配置表信息
    /// 并且设置到训练前的骑士对象和训练后的骑士对象中
    /// </summary>
    /// <param name="heroHashcode"></param>
    /// <param name="isOrigin">是否是训练前的骑士属性</param>
    public void readHeroData(int heroHashcode, bool isOrigin = true)
    {
        //读取骑士数据
        GameDataEditor.GDEHeroData heroData = SDDataManager.Instance.GetHeroOwnedByHashcode(heroHashcode);
        // Integer division of the config id gives the career number, which is cast to CareerType
        // for initHeroData.
        int id = SDDataManager.Instance.getHeroIdByHashCode(heroHashcode);
        int careerType = id / 100000;

        SDDataManager.ROHeroData roData;
        roData = SDDataManager.Instance.GetHeroDataByID(id, heroData.starNumUpgradeTimes);

        // The after-training copy reads the row one upgrade further. For example, a hero with 2
        // upgrades is read with 3.
        if (!isOrigin)
        {
            roData = SDDataManager.Instance.GetHeroDataByID(id, heroData.starNumUpgradeTimes + 1);
        }

        //设置属性
        int hp = roData.hp + heroData.hpPotionAdd;
        // Potion bonuses stored on the hero are added to the table values for both copies. So the
        // difference between the copies comes only from the two table rows.
        int str = roData.str + heroData.strPotionAdd;
        int mgDamage = roData.mgDamage + heroData.mgDamagePotionAdd;
        int mp = roData.mp + heroData.mpPotionAdd;

        // The level comes from experience and is the same for both copies.
        int lv = SDDataManager.Instance.getLevelByExp(heroData.exp);

        if (isOrigin)
        {
            //设置原始属性
            originTrainHero.initHeroData((SDConstants.CareerType)careerType,
                                         lv,
                                         roData.starNum,
                                         hp, str, 0, 0, 0, 0, 0, 0, 0, 0, mgDamage, 0, mp, 0,
                                         id,
                                         string.Empty);
            // addRelicEffect runs on the values initHeroData has just set.
            originTrainHero.addRelicEffect();
            // Fight force is looked up by hash code from the hero's stored data, not computed from
            // originTrainHero.
            originPower = SDDataManager.Instance.getFightForceByHashcode(heroHashcode);
        }
        else
        {
            //设置训练后的属性
            afterTrainHero.initHeroData((SDConstants.CareerType)careerType,
                                        lv,
                                        roData.starNum,
                                        hp, str, 0, 0, 0, 0, 0, 0, 0, 0, mgDamage, 0, mp, 0,
                                        id,
                                        string.Empty);
            afterTrainHero.addRelicEffect();
            // This is also looked up by hash code from the hero's stored data, not computed from
            // afterTrainHero.
            afterTrainPower = SDDataManager.Instance.getFightForceByHashcode(heroHashcode);
        }
    }

    /// <summary>
    /// 判断骑士是否升到最大等级
    /// </summary>
    /// <param name="exp">骑士当前经验</param>
    /// <param name="lv">骑士当前等级</param>
    /// <returns></returns>
    public bool checkIfKnightUpToMaxLv(int exp, int lv)
    {
        // Compares the level derived from exp against the cap for itemLevel, which is the star
        // count of the knight chosen last.
        if (SDDataManager.Instance.getLevelByExp(exp) >= SDDataManager.Instance.getMaxLvByRarity(itemLevel))
        {
            return true;
        }

        return false;
    }
    #endregion

    #region 回调
    /// <summary>
    /// 点击选择训练骑士的按钮回调
    /// </summary>
    public void chooseKnightToTrainBtnTapped()
    {
        //打开选择训练骑士的界面
        SDGameManager.Instance.isSelectKnight = true;
        // These global flags tell the selection panel it is choosing a knight for star-up.
        // closeBtnTapped clears isSelectKnight.
        SDGameManager.Instance.knightSelectType = SDConstants.KnightSelectType.StarUp;

        // Scale is restored to one before the fade-in starts.
        heroesSelectPanel.localScale = Vector3.one;
        //播放动画
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
		
		// The scroll position is reset before heroesInit rebuilds the list.
		SDHeroesSelect heroesSelect = heroesSelectPanel.GetComponent<SDHeroesSelect> ();
		//滚动条置顶
		heroesSelect.resetScollViewPosition ();
		//刷新界面
		heroesSelect.heroesInit();	
    }

    /// <summary>
    /// 点击关闭界面回调
    /// </summary>
    public void closeBtnTapped()
    {
        //隐藏火焰,打开选择骑士的界面时也会隐藏火焰
        emptyKnightPanel.gameObject.SetActive(false);
        fire1.gameObject.SetActive(false);
        fire2.gameObject.SetActive(false);

        SDGameManager.Instance.isSelectKnight = false;
        // Fades this panel out after the selection flag is cleared.
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    /// <summary>
    /// 点击训练按钮回调
    /// </summary>
    public void startTrainBtnTapped()
    {
        // Guards run in order: no knight selected, already five stars, then not enough badges.
        // Each guard shows a popup and changes nothing.
        if (traiKnightHashcode != 0)
        {
            if(itemLevel >= 5)
            {
                string hint0 = SDGameManager.T("MAXLevel");
                //已达最高星级时提示语
                SLPopoutController.CreatePopoutMessage(hint0, 901, null);
                return;
            }


            // Badges are spent before the upgrade count changes. badgeOwnNum is the count read
            // when this knight was last loaded.
            if (badgeReqNum <= badgeOwnNum)
            {
                //消耗材料
                PersistentSingleton<SDDataManager>.Instance.consumeMaterial(badgeId, badgeReqNum);

                // The analytics label is itemLevel plus the upgrade count before incrementing. For
                // example, 2 stars with 1 upgrade logs 3.
                GameDataEditor.GDEHeroData heroData = SDDataManager.Instance.GetHeroOwnedByHashcode(traiKnightHashcode);

                //统计提升骑士等级的次数
                Umeng.Analytics.Event("StarUp", "" + (itemLevel + heroData.starNumUpgradeTimes));

                // Incrementing the stored counter is the upgrade itself, because the next
                // GetHeroDataByID call reads one row further. startTrain runs before
                // chooseKnightToTrain so the popup compares the stats that were on screen.
                // Reloading first would show the following step instead.
                heroData.starNumUpgradeTimes++;

                //开始训练
                startTrain();

                //重新读取骑士数据
                chooseKnightToTrain(traiKnightHashcode);
            }
            else
            {
                string hint0 = SDGameManager.T("ResourcesNotEnough");
                //材料不足时提示语
                SLPopoutController.CreatePopoutMessage(hint0, 901, null);
            }
        }
        else
        {
            string hint0 = SDGameManager.T("SelectTrainKnight");
            //没有选择骑士时提示语
            SLPopoutController.CreatePopoutMessage(hint0, 901, null);
        }
    }

    /// <summary>
    /// 预训练骑士
    /// 1.比较预训练和训练前的属性
    /// 2.显示确认框
    /// </summary>
    public void startTrain()
    {
        // blockImg is shown and hidden within this single call, around building and opening the
        // popup.
        blockImg.gameObject.SetActive(true);

        // The differences only decide coloring: a positive gain colors the new value, and no gain
        // leaves it plain.
        int hp = afterTrainHero.HP - originTrainHero.HP;
        int atk = afterTrainHero.STR - originTrainHero.STR;
        int mp = afterTrainHero.MP - originTrainHero.MP;
        int mgDamage = afterTrainHero.MGDamage - originTrainHero.MGDamage;

        //名称
        string tipTitle = "";

        //训练前的属性
        string currentPropText = "" + originTrainHero.HP + "\n" +
                                 originTrainHero.MP + "\n" +
                                 originTrainHero.STR + "\n" +
                                 originTrainHero.MGDamage + "\n" + originPower;

        //训练后的属性
        string afterPropText = "";

        // The order matches currentPropText: HP, MP, STR, magic damage, then power. Power is
        // passed 1 as its difference, so its value is always colored.
        afterPropText += getTextColor(hp, afterTrainHero.HP) + "\n" +
                         getTextColor(mp, afterTrainHero.MP) + "\n" +
                         getTextColor(atk, afterTrainHero.STR) + "\n" +
                         getTextColor(mgDamage, afterTrainHero.MGDamage) + "\n" + getTextColor(1, afterTrainPower);

        // Opens a confirm-style popup with the two columns and an empty title.
        SLPopoutController.CreateTrainLvUpPopoutAlert(tipTitle,
                                                      currentPropText,
                                                      afterPropText,
                                                      901,
                                                      true,
                                                      SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
                                                      null,
                                                      "Windows/PopoutTrainConfirmCon");

        blockImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取文本颜色格式
    /// </summary>
    /// <param name="addNum">训练后的属性减去训练前的属性的差值</param>
    /// <param name="num">文本</param>
    /// <returns></returns>
    public string getTextColor(int addNum, int num)
    {
        // For example, getTextColor(5, 120) returns 120 inside the color tag, while
        // getTextColor(0, 120) or a negative difference returns plain 120.
        string str = "";
        if (addNum > 0)
        {
            str = "<color=#68C26CFF>" + num + "</color>";
        }
        else
        {
            str += "" + num;
        }

        return str;
    }

    /// <summary>
    /// 勋章掉落提示
    /// </summary>
    public void createBadgeMaterialDropHint()
    {
        createMaterialDropHint(badgeId);
    }

    /// <summary>
    /// 材料掉落提示
    /// </summary>
    public void createMaterialDropHint(int id)
    {
        string str = SDGameManager.T("");
        // lv stays 0 if the material table has no row with this id.
        int lv = 0;
        List<Dictionary<string, string>> gList = SDDataManager.Instance.ReadFromCSV("material");
        for (int i = 0; i < gList.Count; ++i)
        {
            Dictionary<string, string> gInfo = gList[i];
            if (SDDataManager.Instance.getInteger(gInfo["id"]) == id)
            {
                lv = SDDataManager.Instance.getInteger(gInfo["minLV"]);
                break;
            }
        }

        // The minimum level read from the table is inserted into the localized drop hint.
        string str2 = string.Format(SDGameManager.T("BADGE_DROP_HINT"), lv);

        SLPopoutController.CreatePopoutMessage(str2, 901, null);
    }
    #endregion

    #region 辅助函数
    /// <summary>
    /// 根据骑士职业添加技能
    /// </summary>
    /// <param name="careerType">职业类型</param>
    /// <param name="level">技能等级,4星技能等级为2,5星技能等级为3</param>
    public void addSkillByCareerType(int careerType, int level)
    {
        // Each career gets one base skill, a second at level 2 or more and a third at level 3 or
        // more. A career not listed here leaves the list empty.
        skills = new List<string>();
        SDConstants.CareerType CareerID = (SDConstants.CareerType)careerType;
        if (CareerID == SDConstants.CareerType.Knight)
        {
            skills.Add("Taunt");
            if (level >= 2)
            {
                skills.Add("Block");
            }

            if (level >= 3)
            {
                skills.Add("Slash");
            }
        }
        else if (CareerID == SDConstants.CareerType.Mage)
        {
            skills.Add("Fireball");
            if (level >= 2)
            {
                skills.Add("Storm");
            }
            if (level >= 3)
            {
                skills.Add("EnergyBlast");
            }
        }
        else if (CareerID == SDConstants.CareerType.Priest)
        {
            skills.Add("Heal");
            if (level >= 2)
            {
                skills.Add("Purify");
            }
            if (level >= 3)
            {
                skills.Add("GroupHeal");
            }
        }
        else if (CareerID == SDConstants.CareerType.Archer)
        {
            skills.Add("AOEArrow");
            if (level >= 2)
            {
                skills.Add("Shoot");
            }
            if (level >= 3)
            {
                skills.Add("FireArrow");
            }
        }
        else if (CareerID == SDConstants.CareerType.Paladin)
        {
            skills.Add("Bless");
            if (level >= 2)
            {
                skills.Add("Shield");
            }
            if (level >= 3)
            {
                skills.Add("Punish");
            }
        }
        else if (CareerID == SDConstants.CareerType.Thief)
        {
            skills.Add("Sneak");
            if (level >= 2)
            {
                skills.Add("Hide");
            }
            if (level >= 3)
            {
                skills.Add("Poison");
            }
        }
        else if (CareerID == SDConstants.CareerType.Tramp)
        {
            skills.Add("Drunk");
            if (level >= 2)
            {
                skills.Add("Duel");
            }
            if (level >= 3)
            {
                skills.Add("Bullshit");
            }
        }
        else if (CareerID == SDConstants.CareerType.Elf)
        {
            skills.Add("Protect");
            if (level >= 2)
            {
                skills.Add("Cure");
            }
            if (level >= 3)
            {
                skills.Add("Sleep");
            }
        }
        else if (CareerID == SDConstants.CareerType.Angel)
        {
            skills.Add("HeavenSword");
            if (level >= 2)
            {
                skills.Add("Immortality");
            }
            if (level >= 3)
            {
                skills.Add("Revive");
            }
        }
    }
    #endregion
}
