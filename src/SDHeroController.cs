/*
 * Computes a hero's final combat stats from its base data, its equipment and global percentage
 * bonuses. InitHeroBasicProperties copies the base values from _hero. It then adds the same
 * fourteen stats from each assigned piece: armor, both hands, the first stone, the second stone
 * when canEquipTwoStones is set, and the relic. Finally, HP, STR, MP and MGDamage are scaled by
 * percentages from the data manager and rounded to whole numbers.
 */
using DG.Tweening;
using UnityEngine;
using Stores;
using Random = UnityEngine.Random;

public class SDHeroController : SDBasicProperty
{
    public SDConstants.HeroType _heroType;
    /// <summary>
    /// InitHeroBasicProperties does not set this value.
    /// </summary>
    public int MPRegenPerTurn;
    
    /// <summary>
    /// When false, _stone2 is ignored even if it is assigned.
    /// </summary>
    public bool canEquipTwoStones = false;
    
    public SDHero _hero;
    public SDArmor _armor;
    public SDSlaveHand _slaveHand;
    public SDMasterHand _masterHand;
    public SDStone _stone1;
    public SDStone _stone2;
    public SDBasicRelic _relic;

    private void Awake()
    {
    }
    
    public void InitHeroBasicProperties()
    {
        // The base copy overwrites the stats, so calling again with _hero set recomputes from
        // scratch. Without _hero, the additions below stack onto whatever the fields already hold.
        if (_hero)  //hero
        {
            HP = _hero.HP;
            STR = _hero.STR;
            DEF = _hero.DEF;
            SPEED = _hero.SPEED;
            CRI = _hero.CRI;
            CRIDmg = _hero.CRIDmg;
            DODGE = _hero.DODGE;
            DmgReduction =_hero.DmgReduction;
            DmgReflection = _hero.DmgReflection;
            GoldRate = _hero.GoldRate;
            MGDamage = _hero.MGDamage;
            MGRate = _hero.MGRate;
            MP = _hero.MP;
            HPRegenPerTurn =_hero.HPRegenPerTurn;
            ID = _hero.ID;
            Name = _hero.Name;
            // ID, Name and LEVEL come only from _hero; equipment never changes them.
            LEVEL = _hero.LEVEL;
        }

        // Equipment bonuses are plain sums, so their order does not matter. All of them come
        // before the percentage step, so the percentages scale the equipped totals too.
        if (_armor) //armor
        {
            HP += _armor.HP ;
            STR += _armor.STR;
            DEF += _armor.DEF;
            SPEED += _armor.SPEED; 
            CRI += _armor.CRI;
            CRIDmg += _armor.CRIDmg;
            DODGE += _armor.DODGE;
            DmgReduction +=_armor.DmgReduction;
            DmgReflection += _armor.DmgReflection;
            GoldRate += _armor.GoldRate;
            MGDamage += _armor.MGDamage;
            MGRate += _armor.MGRate;
            MP += _armor.MP;
            HPRegenPerTurn +=_armor.HPRegenPerTurn;
        }
        if (_slaveHand) //weapon
        {
            HP += _slaveHand.HP ;
            STR += _slaveHand.STR;
            DEF += _slaveHand.DEF;
            SPEED += _slaveHand.SPEED; 
            CRI += _slaveHand.CRI;
            CRIDmg += _slaveHand.CRIDmg;
            DODGE += _slaveHand.DODGE;
            DmgReduction +=_slaveHand.DmgReduction;
            DmgReflection += _slaveHand.DmgReflection;
            GoldRate += _slaveHand.GoldRate;
            MGDamage += _slaveHand.MGDamage;
            MGRate += _slaveHand.MGRate;
            MP += _slaveHand.MP;
            HPRegenPerTurn +=_slaveHand.HPRegenPerTurn;
        }
	    if (_masterHand) //shield
	    {
		    HP += _masterHand.HP ;
		    STR += _masterHand.STR;
		    DEF += _masterHand.DEF;
		    SPEED += _masterHand.SPEED; 
		    CRI += _masterHand.CRI;
		    CRIDmg += _masterHand.CRIDmg;
		    DODGE += _masterHand.DODGE;
		    DmgReduction +=_masterHand.DmgReduction;
		    DmgReflection += _masterHand.DmgReflection;
		    GoldRate += _masterHand.GoldRate;
		    MGDamage += _masterHand.MGDamage;
		    MGRate += _masterHand.MGRate;
		    MP += _masterHand.MP;
		    HPRegenPerTurn +=_masterHand.HPRegenPerTurn;
	    }
        // The first stone applies whenever it is assigned, independent of canEquipTwoStones.
        if (_stone1) //stone
        {
            HP += _stone1.HP ;
            STR += _stone1.STR;
            DEF += _stone1.DEF;
            SPEED += _stone1.SPEED; 
            CRI += _stone1.CRI;
            CRIDmg += _stone1.CRIDmg;
            DODGE += _stone1.DODGE;
            DmgReduction +=_stone1.DmgReduction;
            DmgReflection += _stone1.DmgReflection;
            GoldRate += _stone1.GoldRate;
            MGDamage += _stone1.MGDamage;
            MGRate += _stone1.MGRate;
            MP += _stone1.MP;
            HPRegenPerTurn +=_stone1.HPRegenPerTurn;
        }
        if (canEquipTwoStones &&_stone2) //stone
        {
            HP += _stone2.HP ;
            STR += _stone2.STR;
            DEF += _stone2.DEF;
            SPEED += _stone2.SPEED; 
            CRI += _stone2.CRI;
            CRIDmg += _stone2.CRIDmg;
            DODGE += _stone2.DODGE;
            DmgReduction +=_stone2.DmgReduction;
            DmgReflection += _stone2.DmgReflection;
            GoldRate += _stone2.GoldRate;
            MGDamage += _stone2.MGDamage;
            MGRate += _stone2.MGRate;
            MP += _stone2.MP;
            HPRegenPerTurn +=_stone2.HPRegenPerTurn;
        }
        if (_relic) //relic
        {
            HP += _relic.HP ;
            STR += _relic.STR;
            DEF += _relic.DEF;
            SPEED += _relic.SPEED; 
            CRI += _relic.CRI;
            CRIDmg += _relic.CRIDmg;
            DODGE += _relic.DODGE;
            DmgReduction +=_relic.DmgReduction;
            DmgReflection += _relic.DmgReflection;
            GoldRate += _relic.GoldRate;
            MGDamage += _relic.MGDamage;
            MGRate += _relic.MGRate;
            MP += _relic.MP;
            HPRegenPerTurn +=_relic.HPRegenPerTurn;
        }
                
        // 最终属性还需要和额外加成
        int hpPerc = PersistentSingleton<SDDataManager>.Instance.getHpPerc();         // 气血加成
        int strPerc = PersistentSingleton<SDDataManager>.Instance.getStrPerc();
        int mpPerc = PersistentSingleton<SDDataManager>.Instance.getMpPerc();
        int mgdmgPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
        
        // Each percentage is an integer percent applied to the summed value. For example, HP 200
        // with hpPerc 15 gives 200 × 1.15 = 230. Stats such as DEF and SPEED get no percentage
        // bonus.
        HP = Mathf.RoundToInt(HP * (1 + ((float) hpPerc / 100)));
        STR= Mathf.RoundToInt(STR * (1 + ((float) strPerc / 100)));
        MP= Mathf.RoundToInt(MP * (1 + ((float) mpPerc / 100)));
        MGDamage= Mathf.RoundToInt(MGDamage * (1 + ((float) mgdmgPerc / 100)));
    }
        
}
