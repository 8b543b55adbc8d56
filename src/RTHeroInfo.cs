/*
 * Displays one selectable hero's stats, skills and hire price, and performs the hire. The caller
 * sets currentSelectHeroId, currentSelectHeroLv and currentSelectHeroExp, then calls
 * initHeroInfoPanel. That method loads the hero's table row into the child SDHero through setHero,
 * computes buyprice_gold, rebuilds the skill list, copies the hero's stats into the inherited
 * SDBasicProperty fields and fills the text and image widgets. hireBtnTapped and getRareKnigts
 * then record the hero as owned using those same fields, so both depend on initHeroInfoPanel
 * having run for the current selection. Throughout, the career type is the hero id divided by
 * 100000.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//选中的英雄的信息： 头像，英雄名字，等级，血量，攻速，魔法伤害，魔法值，攻击力
public class RTHeroInfo : SDBasicProperty {
    
    public CharacterModelController heroHeadImage;
    public Text heroCareerText;                 //职业
    public Image heroCareerIconImg;             //职业小图标
    public Text heroName;                       
    public Text heroLevel;
    public Image frameImg;

    public Text heroHp;
    public Text heroAtk;
    public Text heroMgDamage;
    public Transform mgDamageTrans;
    public Text heroMp;
    public Text heroDes;
    public Button hireButton;

    public Text heroHireText;
    /// <summary>
    /// Integer division of this id by 100000 gives the career and animation type; for example, id
    /// 312345 gives 3.
    /// </summary>
    public int currentSelectHeroId;
    /// <summary>
    /// Used as a rarity value: it picks rarityBigFrameSps[value - 1], and a value of 3 or more
    /// counts toward the rarity-3 hire total. It must be at least 1.
    /// </summary>
    public int currentSelectHeroLv;
    /// <summary>
    /// The displayed level and the level used for price and power both come from this value through
    /// getLevelByExp, not from currentSelectHeroLv.
    /// </summary>
    public int currentSelectHeroExp;
    public int currentSelectHeroHashCode;       //当前选中的英雄的hashcode哈希码

    /// <summary>
    /// Replaced by a new list on each initHeroInfoPanel call and filled by addSkillByCareerType
    /// during setHero.
    /// </summary>
    public List<string> skills;
    public SDSkillPanelController skillPanelController;

    public RTHirePanel rtHirePanel;

    public Sprite[] spSpecialSkillIcons;        //特殊技能的小图标
    public Image specialSkillIcon;              //特殊技能的小图标
    public Text specialSkillDes;                //特技的描述

    /// <summary>
    /// Computed by initHeroInfoPanel and saved with the hero by hireBtnTapped.
    /// </summary>
    public int fightForceVal;                   //战斗力的大小
    public Text fightForce;                     //战斗力
    public Text heroStatus;
    /// <summary>
    /// Found among the children in Awake. setHero writes into it without a null check, so the panel
    /// needs an SDHero child.
    /// </summary>
    public SDHero _hero;                        //骑士
    //骑士的几个数据
    public int buyprice_gold;                   //雇佣该骑士的价格数量,如果雇佣金币不够直接雇佣钻石

    /// <summary>
    /// Reset to 0 on every initHeroInfoPanel call, so the gem check and gem deduction in
    /// hireBtnTapped use 0 unless it is set afterwards.
    /// </summary>
    public int buyprice_gem;                    //雇佣该骑士的价格数量,雇佣钻石
    public Text goldText;                       //雇佣的金币数量
    public Text gemText;                        //雇佣的钻石数量
    public SLPlayerInfoController playerInfoController; //玩家信息界面，现在用于在金币不足的时候购买金币
    /// <summary>
    /// Caches the child SDHero once; every later method reads it through _hero.
    /// </summary>
    void Awake()
    {
        _hero = GetComponentInChildren<SDHero>();
    }

    /// <summary>
    /// Order matters here. setHero fills _hero before any stat is shown. InitHeroBasicProperties
    /// copies those stats into the inherited fields before setStatus and getKnightPower read them.
    /// The skill panel is built last, from the list setHero filled.
    /// </summary>
    public void initHeroInfoPanel()
    {
        // Must be a fresh list before setHero, because addSkillByCareerType only appends. Without
        // this, skills from an earlier selection would remain.
        skills = new List<string>();
        int careerType = currentSelectHeroId/100000;
        setHero();

        // The same quotient used for the career is cast to CharacterAnimType.
        SDConstants.CharacterAnimType animType = (SDConstants.CharacterAnimType)(currentSelectHeroId / 100000);

        heroHeadImage.initCharacterModelById(currentSelectHeroId, animType, 0.8f,true);

        // These values are read from _hero after setHero, so after addRelicEffect, whereas
        // buyprice_gold was computed before addRelicEffect ran.
        heroHp.text = "" + _hero.HP;
        heroAtk.text = "" + _hero.STR;
        heroMp.text = "" + _hero.MP;
        int magicDamage = _hero.MGDamage;
        //普通骑士没有魔法伤害
        if (magicDamage != 0)
        {
            mgDamageTrans.gameObject.SetActive(true);
            heroMgDamage.text = "" + magicDamage;
        }
        else
        {
            mgDamageTrans.gameObject.SetActive(true);
            heroMgDamage.text = "" + magicDamage;
            
        }
        heroName.text = "" + SDGameManager.T(_hero.Name);       //骑士名字
        int myLv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp);      //等级
        heroLevel.text = "LV." + myLv;

        // The index is currentSelectHeroLv minus 1, so a value of 1 selects the first frame and 0
        // would index -1 and throw.
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityBigFrameSps[currentSelectHeroLv - 1];

        int heroGoldRate = _hero.GoldRate;
        buyprice_gem = 0;
        // The gold price is formatted with BigNumber.getBigNumber, while the gem price is shown as
        // a raw number.
        goldText.text = BigNumber.getBigNumber(buyprice_gold)+ "";
        gemText.text = "" + buyprice_gem + "";
        heroCareerText.text = "" + PersistentSingleton<SDDataManager>.Instance.getCareerStr(careerType);
        heroCareerIconImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[careerType];
        InitHeroBasicProperties();

        setStatus();
        // Power uses the inherited HP, STR, MGDamage and MP just copied by
        // InitHeroBasicProperties, plus the level derived from exp.
        fightForceVal = PersistentSingleton<SDDataManager>.Instance.getKnightPower(HP, STR, MGDamage, MP, PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp));//战斗力
        fightForce.text = "" + fightForceVal;

        skillPanelController.initSkillPanel(skills,_hero);
    }
    /// <summary>
    /// 雇佣骑士spec4.0价格计算规则
    /// </summary>
    /// <param name="hp">hp</param>
    /// <param name="mp">mp</param>
    /// <param name="atk">atk</param>
    /// <param name="mgDamage">mgDamage</param>
    /// <param name="rate">rate</param>
    /// <param name="lv">lv</param>
    /// <param name="star">star</param>
    /// <returns></returns>
    public int getBuyPriceGold(int hp, int mp, int atk, int mgDamage, int rate, int lv,int star)
    {
        // Every lv falls into exactly one of the three branches, and stats and rate matter only
        // above lv 5. Example: lv 3 gives 3 × 20 = 60. For lv 10 with hp 100, mp 20, atk 30,
        // mgDamage 0 and rate 2, the stat part is (100 + 30 + 75 + 0) × 2 = 410, plus 10 × 50, for
        // 910. From lv 25 up, the level term is lv × 100 instead.
        int price = 10;
        if(lv <= 5)
            price = lv * 20;
        else if (lv >= 25)
            price = Mathf.RoundToInt((hp + mp * 1.5f + atk * 2.5f + mgDamage) * rate) + lv * 100;
        else
            price = Mathf.RoundToInt((hp + mp * 1.5f + atk * 2.5f + mgDamage) * rate) + lv * 50;
        // A star surcharge is added on top; star 1, or any value other than 2 to 5, adds nothing.
        // Continuing the example, star 3 turns 910 into 20910.
        if (star == 2)
            price += 5000;
        else if(star == 3)
            price += 20000;
        else if(star == 4)
            price += 50000;
        else if (star == 5)
            price += 500000;
        return price;
    }
    public void InitHeroBasicProperties()
    {
        // If _hero is missing, the inherited fields keep whatever values they held before.
        if (_hero)
        {
            HP = _hero.HP;
            STR = _hero.STR;
            DEF = _hero.DEF;
            SPEED = _hero.SPEED;
            CRI = _hero.CRI;
            CRIDmg = _hero.CRIDmg;
            DODGE = _hero.DODGE;
            DmgReduction = _hero.DmgReduction;
            DmgReflection = _hero.DmgReflection;
            GoldRate = _hero.GoldRate;
            MGDamage = _hero.MGDamage;
            MGRate = _hero.MGRate;
            MP = _hero.MP;
            HPRegenPerTurn = _hero.HPRegenPerTurn;
            ID = _hero.ID;
            Name = _hero.Name;
        }
    }

    public void setHero()
    {
        int heroId = currentSelectHeroId;
        int exp = currentSelectHeroExp;
        int careertype = currentSelectHeroId / 100000;
        // The table row supplies base stats, star count, id and name for initHeroData.
        var rodata = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroId,0);
        //骑士等级
        int level = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);
        // The level passed here is derived from exp, not taken from currentSelectHeroLv.
        _hero.initHeroData((SDConstants.CareerType)careertype,level, rodata.starNum,rodata.hp, rodata.str, rodata.def, rodata.speed, rodata.cri, rodata.criDmg, rodata.dodge,
            rodata.dmgReduction, rodata.dmgReflection, rodata.goldRate, rodata.mgDamage, rodata.mgRate, rodata.mp, rodata.hpRegenPerTurn, rodata.heroid, rodata.name);

        int myLv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp);
        // The price uses _hero stats after initHeroData but before addRelicEffect, together with
        // the table's star count, so whatever addRelicEffect changes is not part of the price.
        int starNum = rodata.starNum;
        //计算雇佣价格
        buyprice_gold = getBuyPriceGold(_hero.HP,_hero.MP,_hero.STR,_hero.MGDamage,_hero.GoldRate,myLv,starNum);
        
        _hero.addRelicEffect();
        
        // The star count, not the level, is passed as the skill argument, so skill unlocks depend
        // on the hero's stars.
        addSkillByCareerType(careertype,rodata.starNum);
    }
    /// <summary>
    /// 雇佣按钮
    /// </summary>
    public void hireBtnTapped()
    {
        //引导模式强行可购买
        if (PlayerPrefs.GetInt(SDConstants.PlayerPrefsType.tut_hire.ToString(), 0) == 0 ||
            (PersistentSingleton<SDDataManager>.Instance.GetCoin() >= buyprice_gold && PersistentSingleton<SDDataManager>.Instance.GetGem() >= buyprice_gem))
        {
            //检查当前经验值
            if (PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight())
            {
                //引导模式强行可以购买：强行减掉金币， 钻石
                if (PlayerPrefs.GetInt(SDConstants.PlayerPrefsType.tut_hire.ToString(), 0) == 0 &&
                    PersistentSingleton<SDDataManager>.Instance.GetCoin() < buyprice_gold)
                {
                    // The outer check lets the hire through while the tut_hire PlayerPrefs flag is
                    // 0, even without enough coins or gems. In that case, if coins fall short,
                    // this charges 0; otherwise the full buyprice_gold is deducted.
                    // checkIfCanHireKnight is tested before any charge, so no currency is taken
                    // when the guild is full.
                    PersistentSingleton<SDDataManager>.Instance.ChangeCoin(0);
                }
                else
                {
                    PersistentSingleton<SDDataManager>.Instance.ChangeCoin(-buyprice_gold);
                }
                // Gems are deducted on every path, including the tutorial; with buyprice_gem at 0
                // this changes nothing.
                PersistentSingleton<SDDataManager>.Instance.ChangeGem(-buyprice_gem);

                // The current time concatenated with the hero id forms the input to the unique
                // hash code, so hires of the same id at different times get different inputs.
                string idHandle = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString() + currentSelectHeroId.ToString();
                var birthHashCode = PersistentSingleton<SDDataManager>.Instance.getKnightUniqHashcode(idHandle);
                //保存当前英雄的状态,已经 雇佣索引处的状态

                PersistentSingleton<SDDataManager>.Instance.setEmployerHired(PersistentSingleton<SDGameManager>.Instance.currentEmployerIndex);
                // Saves the hero with the birth hash and the power value from initHeroInfoPanel.
                // The employer slot at currentEmployerIndex was marked hired just before this
                // call.
                PersistentSingleton<SDDataManager>.Instance.setHeroOwned(currentSelectHeroId, currentSelectHeroLv, currentSelectHeroExp,birthHashCode,_hero.Name,fightForceVal,0);
                // The panel closes and the hire list refreshes only after the hero and the slot
                // have been saved.
                closeBtnTapped();
                rtHirePanel.updateEmployersState();     //更新待选界面的状态，整体状态
                string popString = SDGameManager.T("YouGot")+" " + SDGameManager.T(_hero.Name);
                SLPopoutController.CreatePopoutMessage(popString, 901, null);
                // Updates the hire counters: the overall count, the per-career count, the rarity-3
                // count when currentSelectHeroLv is 3 or more, and the ownKnight achievement by
                // one.
                PersistentSingleton<SDDataManager>.Instance.addTargetHireNum();
                PersistentSingleton<SDDataManager>.Instance.addCareerHireNum(PersistentSingleton<SDDataManager>.Instance.getCareerHireType((SDConstants.CareerType)(currentSelectHeroId / 100000)));
                if(currentSelectHeroLv >=3)
                {
                    PersistentSingleton<SDDataManager>.Instance.addRarity3HireNum();
                }
                PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("ownKnight", 1);
                // Setting tut_hire to 1 after the first successful hire closes the tutorial path,
                // so later hires need the full coin and gem price.
                if (PlayerPrefs.GetInt(SDConstants.PlayerPrefsType.tut_hire.ToString(), 0) == 0)
                {
                    PlayerPrefs.SetInt(SDConstants.PlayerPrefsType.tut_hire.ToString(), 1);
                }
            }
            else
            {
                    string popString = SDGameManager.T("GuildFull");
                    // When the guild is full, the castle-upgrade hint is appended only while
                    // getMaxKnightHireNum is below 33.
                    if (PersistentSingleton<SDDataManager>.Instance.getMaxKnightHireNum() < 33)
                        popString += SDGameManager.T("UpgradeMainCastleHint");
                    SLPopoutController.CreatePopoutMessage(popString, 901, null);
            }
        }
        else 
        {
            //弹出金币不足的提示
            string popString = "";
            // Coins are checked first. The purchase store opens only when coins suffice and gems
            // do not.
            if(PersistentSingleton<SDDataManager>.Instance.GetCoin() < buyprice_gold)
                popString = SDGameManager.T("CoinsNotEnough");
            else
            {
                popString = SDGameManager.T("DiamondNotEnough");
                playerInfoController.inPurchaseStoreBtnTapped();
            }
            SLPopoutController.CreatePopoutMessage(popString, 901, null);
        }
    }

    public void getRareKnigts()
    {
        // Grants the selected hero with no cost, no capacity check, no employer slot and no
        // message, yet records the same hire counters as hireBtnTapped. Power is recomputed from
        // the inherited stat fields, so InitHeroBasicProperties must have run for this hero.
        string idHandle = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString() + currentSelectHeroId.ToString();
        var birthHashCode = PersistentSingleton<SDDataManager>.Instance.getKnightUniqHashcode(idHandle);
        int warScore = PersistentSingleton<SDDataManager>.Instance.getKnightPower(HP, STR, MGDamage, MP, PersistentSingleton<SDDataManager>.Instance.getLevelByExp(currentSelectHeroExp));
        PersistentSingleton<SDDataManager>.Instance.setHeroOwned(currentSelectHeroId, currentSelectHeroLv, currentSelectHeroExp, birthHashCode, _hero.Name, warScore,0);
        PersistentSingleton<SDDataManager>.Instance.addTargetHireNum();
        PersistentSingleton<SDDataManager>.Instance.addCareerHireNum(PersistentSingleton<SDDataManager>.Instance.getCareerHireType((SDConstants.CareerType)(currentSelectHeroId / 100000)));
        if (currentSelectHeroLv >= 3)
        {
            PersistentSingleton<SDDataManager>.Instance.addRarity3HireNum();
        }
        PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("ownKnight", 1);
    }
    /// <summary>
    /// 这里是设置属性 STR等
    /// </summary>
    public void setStatus()
    {
        heroStatus.text = string.Empty;
        // Builds the attribute text from the inherited secondary stats, so it must run after
        // InitHeroBasicProperties.
        heroStatus.text = PersistentSingleton<SDDataManager>.Instance.GetEquipDes(CRI, CRIDmg, DODGE, DmgReduction, DmgReflection, MGRate, HPRegenPerTurn);
    }
    public void  closeBtnTapped()
    {
        // Deactivates the panel immediately, with no fade.
        gameObject.SetActive(false);   //关闭该界面，不作为临时，直接关掉
    }
    //通过职业切换来显示技能
    public void addSkillByCareerType(int careerType,int level)
    {
        // Each listed career always gets its first skill. It gets the second when level reaches
        // SKILL2_UNLOCK_REQ_STARNUM and the third when level reaches SKILL3_UNLOCK_REQ_STARNUM,
        // and setHero passes the star count as level. A career not listed adds nothing. For
        // example, a Mage whose value meets only the first threshold gets Fireball and Storm.
        SDConstants.CareerType careerTypeName = (SDConstants.CareerType)careerType;
        if (careerTypeName == SDConstants.CareerType.Warrior)
        {
            skills.Add(SDConstants.CharacterSkillName.Taunt.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Block.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Slash.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Mage)
        {
            skills.Add(SDConstants.CharacterSkillName.Fireball.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Storm.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.EnergyBlast.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Priest)
        {
            skills.Add(SDConstants.CharacterSkillName.Heal.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Purify.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.GroupHeal.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Archer)
        {
            skills.Add(SDConstants.CharacterSkillName.AOEArrow.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Shoot.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.FireArrow.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Paladin)
        {
            skills.Add(SDConstants.CharacterSkillName.Bless.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Shield.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Punish.ToString());
            }
        }
        else if(careerTypeName == SDConstants.CareerType.Thief)
        {
            skills.Add(SDConstants.CharacterSkillName.Sneak.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Hide.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Poison.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Tramp)
        {
            skills.Add(SDConstants.CharacterSkillName.Drunk.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Duel.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Bullshit.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Elf)
        {
            skills.Add(SDConstants.CharacterSkillName.Protect.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Cure.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Sleep.ToString());
            }
        }
        else if (careerTypeName == SDConstants.CareerType.Angel)
        {
            skills.Add(SDConstants.CharacterSkillName.HeavenSword.ToString());
            if (level >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Immortality.ToString());
            }
            if (level >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
            {
                skills.Add(SDConstants.CharacterSkillName.Revive.ToString());
            }
        }
    }
}
