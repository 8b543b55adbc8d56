using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameDataEditor;

/// <summary>
/// A hero or enemy in battle: its stats (hero data with equipment and relics, or the enemy table
/// row), its timed states, its model, its action panel of skills, and its HP, MP and gold holders.
/// The prefab root carries the SDConstants.HERO_TAG / ENERMY_TAG tag.
/// </summary>
public class SDBattleUnit : MonoBehaviour
{
	public SDConstants.BattleUnitType _battleUnitType;
	public SDBattleManager _battleManager;
	public SDActionPanelController _apController;
	public CharacterModelController unit_character_model;
	public SDHpController _hpController;
	public SDMpController _mpController;
	public SDGoldController _goldController;
	public SDBasicProperty _heroController;

	public Transform EffectPlayPos;
	public Transform actionSign;
	public Transform optionSign;
	public Transform lightBg;

	//state signs, shown while the state lasts
	public Transform shieldSign;
	public Transform tauntSign;
	public Transform sleepSign;
	public Transform blindSign;
	public Transform hideSign;
	public Transform rageSign;
	public Transform unhealthSign;
	public Transform hpAddSign;
	public Transform mpAddSign;

	public float modelScale = 1f;
	public float moveAnimTime = 0.3f;
	public float moveOffset = 1f;		//distance kept from the target when moving toward it
	public float bulletMoveTime = 0.3f;

	public int unityId;
	public int unityHashcode;
	public bool isBoss;
	public bool isDead;
	public bool isOptionTarget;
	public bool isInvisibleToEnemy;
	public bool immuneNegtiveEffect;
	public bool showEnemyBlood;
	public bool openAllBonus;
	public bool alwaysGoodEvent;

	public SDConstants.BlindType _currentBlindState;
	public SDConstants.DefenseType _currentDefenseState;
	public SDConstants.HealthType _currentHealthState;
	public SDConstants.HideType _currentHideState;
	public SDConstants.HpAddType _currentHpAddState;
	public SDConstants.MpAddType _currentMpAddState;
	public SDConstants.RageType _currentRageState;
	public SDConstants.SleepType _currentSleepState;
	public SDConstants.TauntType _currentTauntState;

	public int blindDegree;
	public int blindStateLastTimes;
	public int defenseStateLastTimes;
	public int healthStateLastTimes;
	public int hideStateLastTimes;
	public int hpAddStateLastTimes;
	public int mpAddStateLastTimes;
	public int rageStateLastTimes;
	public int sleepStateLastTimes;
	public int tauntStateLastTimes;

	public int originalSTR;
	public int originalMgDamage;
	public float originalDEF;
	private int originalHpRegen;

	private int str;
	private int def;
	private int mgDamage;
	private int hpRegen;
	private int mpRegen;
	private int poisonDamage;
	private int speed;
	private int cri;
	private int criDmg;
	private int dodge;
	private int dmgReduction;
	private int dmgReflection;
	private int goldRate;
	private int mgRate;
	private int unitLevel;

	private Vector3 originLocalPosition;

	#region init
	/// <summary>
	/// A knight's skills by career (heroId / 100000): SDConstants.CharacterSkillName lists three a
	/// career in career order; the 1st is always there, the 2nd and 3rd unlock at SKILL2/3_UNLOCK_REQ_STARNUM.
	/// </summary>
	public static List<string> careerSkills(int career, int starNum)
	{
		List<string> skills = new List<string>();
		skills.Add(((SDConstants.CharacterSkillName)(career * 3)).ToString());
		if (starNum >= SDConstants.SKILL2_UNLOCK_REQ_STARNUM)
		{
			skills.Add(((SDConstants.CharacterSkillName)(career * 3 + 1)).ToString());
		}
		if (starNum >= SDConstants.SKILL3_UNLOCK_REQ_STARNUM)
		{
			skills.Add(((SDConstants.CharacterSkillName)(career * 3 + 2)).ToString());
		}
		return skills;
	}

	/// <summary>
	/// A knight's own stats: the table values at its stars plus its permanent potions, at its level.
	/// </summary>
	public static void initKnightStats(SDBasicProperty hero, GDEHeroData heroData, SDDataManager.ROHeroData ro, int lv)
	{
		hero.initHeroData((SDConstants.CareerType)(heroData.id / 100000), lv, ro.starNum, ro.hp + heroData.hpPotionAdd, ro.str + heroData.strPotionAdd, ro.def + heroData.defPotionAdd,
			ro.speed, ro.cri, ro.criDmg, ro.dodge, ro.dmgReduction, ro.dmgReflection,
			ro.goldRate, ro.mgDamage + heroData.mgDamagePotionAdd, ro.mgRate, ro.mp + heroData.mpPotionAdd, ro.hpRegenPerTurn,
			ro.heroid, ro.name);
	}

	/// <summary>
	/// Stats are the table values (GetHeroDataByID) plus permanent potions at the knight's level and
	/// stars, plus the equipped items' table stats, then the relic percentages.
	/// </summary>
	public void initHeroController(int hashcode)
	{
		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;
		_battleUnitType = SDConstants.BattleUnitType.Hero;
		unityHashcode = hashcode;
		GDEHeroData heroData = dm.GetHeroOwnedByHashcode(hashcode);
		unityId = heroData.id;
		int career = unityId / 100000;
		SDDataManager.ROHeroData ro = dm.GetHeroDataByID(unityId, heroData.starNumUpgradeTimes);
		int lv = dm.getLevelByExp(heroData.exp);

		SDHero hero = GetComponent<SDHero>();
		if (hero == null)
		{
			hero = gameObject.AddComponent<SDHero>();
		}
		initKnightStats(hero, heroData, ro, lv);
		addEquipStats(hero, heroData.equipedArmor, "armor");
		addEquipStats(hero, heroData.equipedMasterHand, "handheld");
		addEquipStats(hero, heroData.equipedSlaveHand, "handheld");
		addEquipStats(hero, heroData.equipedStone1, "stone");
		if (ro.canEquipTwoStones)
		{
			addEquipStats(hero, heroData.equipedStone2, "stone");
		}
		hero.addRelicEffect();
		_heroController = hero;
		applyStats(hero);

		unit_character_model.initCharacterModel(hashcode, (SDConstants.CharacterAnimType)career, modelScale);

		_apController.initActionPanel(careerSkills(career, ro.starNum));
		initSkills();
	}

	/// <summary>
	/// Stats come from the enemy table row (hp, str, def, speed, cri, criDmg, dodge, dmgReduction,
	/// dmgReflection, goldRate, mgDamage, mgRate, mp, hpRegenPerTurn, name); hp, str, mgDamage
	/// and goldRate are multiplied by 1 + level / 100, as the table repeats every hundred levels.
	/// The skills are the SDBasicSkillController components already under the action panel.
	/// </summary>
	public void initEnemyController(int enemyId)
	{
		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;
		_battleUnitType = SDConstants.CharacterType.Enemy;
		unityId = enemyId;
		unityHashcode = 0;
		Dictionary<string, string> row = null;
		foreach (Dictionary<string, string> r in dm.ReadFromCSV("enemy"))
		{
			if (dm.getInteger(r["id"]) == enemyId)
			{
				row = r;
				break;
			}
		}
		isBoss = row["class"] == "BOSS";
		int times = 1 + PersistentSingleton<SDGameManager>.Instance.currentLevel / 100;

		SDEnemy enemy = GetComponent<SDEnemy>();
		if (enemy == null)
		{
			enemy = gameObject.AddComponent<SDEnemy>();
		}
		enemy.ID = enemyId;
		enemy.Name = row.ContainsKey("name") ? row["name"] : "ENEMY" + enemyId;
		enemy.LEVEL = 1;
		enemy.HP = getColumn(row, "hp") * times;
		enemy.STR = getColumn(row, "str") * times;
		enemy.MGDamage = getColumn(row, "mgDamage") * times;
		enemy.GoldRate = getColumn(row, "goldRate") * times;
		enemy.DEF = getColumn(row, "def");
		enemy.SPEED = getColumn(row, "speed");
		enemy.CRI = getColumn(row, "cri");
		enemy.CRIDmg = getColumn(row, "criDmg");
		enemy.DODGE = getColumn(row, "dodge");
		enemy.DmgReduction = getColumn(row, "dmgReduction");
		enemy.DmgReflection = getColumn(row, "dmgReflection");
		enemy.MGRate = getColumn(row, "mgRate");
		enemy.MP = getColumn(row, "mp");
		enemy.HPRegenPerTurn = getColumn(row, "hpRegenPerTurn");
		_heroController = enemy;
		applyStats(enemy);

		unit_character_model.initCharacterModel(enemyId, SDConstants.CharacterAnimType.Enemy, modelScale);
		unit_character_model._currentCharacterModel.isEnemy = true;
		unit_character_model._currentCharacterModel.isBoss = isBoss;

		//the unit is still inactive here, so inactive children are searched too
		_apController.skillGroups = _apController.GetComponentsInChildren<SDBasicSkillController>(true);
		initSkills();
	}

	public void initSkills()
	{
		if (_apController._battleManager == null)
		{
			_apController._battleManager = SDGameController.Instance._battleManager;
		}
		foreach (SDBasicSkillController skill in _apController.skillGroups)
		{
			skill._apController = _apController;
		}
		_apController._defalutSkill = _apController.skillGroups[0];
		_apController._currentSkill = _apController.skillGroups[0];
	}

	public void applyStats(SDBasicProperty p)
	{
		str = originalSTR = p.STR;
		def = p.DEF;
		originalDEF = p.DEF;
		mgDamage = originalMgDamage = p.MGDamage;
		hpRegen = originalHpRegen = p.HPRegenPerTurn;
		mpRegen = 0;
		speed = p.SPEED;
		cri = p.CRI;
		criDmg = p.CRIDmg;
		dodge = p.DODGE;
		dmgReduction = p.DmgReduction;
		dmgReflection = p.DmgReflection;
		goldRate = p.GoldRate;
		mgRate = p.MGRate;
		unitLevel = p.LEVEL;
		isDead = false;
		isOptionTarget = false;
		originLocalPosition = transform.localPosition;
		resetStates();
		_hpController.initHp(this, p.HP);
		_mpController.initMp(p.MP);
		_goldController.hideGold();
		actionSign.gameObject.SetActive(false);
		setOptionSignState();
	}

	/// <summary>
	/// Adds the table stats of an equipped item (armor, handheld or stone row with its equipId).
	/// </summary>
	public void addEquipStats(SDBasicProperty p, GDEEquipmentData equip, string table)
	{
		if (equip == null || equip.equipId == 0)
		{
			return;
		}
		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;
		foreach (Dictionary<string, string> row in dm.ReadFromCSV(table))
		{
			if (dm.getInteger(row["id"]) == equip.equipId)
			{
				p.HP += getColumn(row, "hp");
				p.STR += getColumn(row, "str");
				p.MP += getColumn(row, "mp");
				p.MGDamage += getColumn(row, "mgDamage");
				p.CRI += getColumn(row, "cri");
				p.CRIDmg += getColumn(row, "criDamage");
				p.DODGE += getColumn(row, "dodge");
				p.DmgReduction += getColumn(row, "dmgReduction");
				p.DmgReflection += getColumn(row, "dmgReflection");
				p.GoldRate += getColumn(row, "goldRate");
				p.MGRate += getColumn(row, "mgRate");
				p.HPRegenPerTurn += getColumn(row, "hpRegenPerTurn");
				break;
			}
		}
	}

	public int getColumn(Dictionary<string, string> row, string key)
	{
		string s;
		if (row.TryGetValue(key, out s))
		{
			return PersistentSingleton<SDDataManager>.Instance.getInteger(s);
		}
		return 0;
	}
	#endregion

	#region stats
	public int getUnitSTR() { return str; }
	public int getUnitDEF() { return def; }
	public int getUnitMGDamage() { return mgDamage; }
	public int getUnitMGRate() { return mgRate; }
	public int getUnitCRI() { return cri; }
	public int getUnitCRIDmg() { return criDmg; }
	public int getUnitDODGE() { return dodge; }
	public int getUnitDmgReduction() { return dmgReduction; }
	public int getUnitDmgReflection() { return dmgReflection; }
	public int getUnitGoldRate() { return goldRate; }
	public int getUnitHPRegenPerTurn() { return hpRegen; }
	public int getUnitMPRegenPerTurn() { return mpRegen; }
	public int getUnitSpeed() { return speed; }
	public int getUnitLEVEL() { return unitLevel; }

	public void setUnitSTR(int val) { str = val; }
	public void setUnitDEF(int val) { def = val; }
	public void setUnitMGDamage(int val) { mgDamage = val; }
	public void setUnitHpRegen(int val) { hpRegen = val; }
	public void setUnitMpRegen(int val) { mpRegen = val; }
	public void setPoisonDamage(int val) { poisonDamage = val; }
	#endregion

	#region states
	public void resetStates()
	{
		_currentBlindState = SDConstants.BlindType.Normal;
		_currentDefenseState = SDConstants.DefenseType.NormalDefense;
		_currentHealthState = SDConstants.HealthType.Normal;
		_currentHideState = SDConstants.HideType.Normal;
		_currentHpAddState = SDConstants.HpAddType.Normal;
		_currentMpAddState = SDConstants.MpAddType.Normal;
		_currentRageState = SDConstants.RageType.Normal;
		_currentSleepState = SDConstants.SleepType.Normal;
		_currentTauntState = SDConstants.TauntType.Normal;
		isInvisibleToEnemy = false;
		str = originalSTR;
		def = Mathf.RoundToInt(originalDEF);
		mgDamage = originalMgDamage;
		hpRegen = originalHpRegen;
		mpRegen = 0;
		poisonDamage = 0;
		setSign(shieldSign, false);
		setSign(tauntSign, false);
		setSign(sleepSign, false);
		setSign(blindSign, false);
		setSign(hideSign, false);
		setSign(rageSign, false);
		setSign(unhealthSign, false);
		setSign(hpAddSign, false);
		setSign(mpAddSign, false);
	}

	/// <summary>
	/// Runs at the start of the unit's turn: poison-like health states hurt (setPoisonDamage, or
	/// 5% of max HP), and every timed state counts down one turn and ends at 0.
	/// </summary>
	public void checkStates()
	{
		if (isDead)
		{
			return;
		}
		if (_currentHealthState != SDConstants.HealthType.Normal)
		{
			int dmg = poisonDamage > 0 ? poisonDamage : Mathf.Max(1, _hpController.MaxHp / 20);
			PersistentSingleton<SLEffectManager>.Instance.playCommonEffectPoison(EffectPlayPos.position);
			_hpController.getDamaged(dmg, false);
			if (--healthStateLastTimes <= 0)
			{
				_currentHealthState = SDConstants.HealthType.Normal;
				poisonDamage = 0;
				setSign(unhealthSign, false);
			}
			if (isDead)
			{
				//killed by its state: the turn is over
				finishAction();
				return;
			}
		}
		if (_currentDefenseState == SDConstants.DefenseType.Defense && --defenseStateLastTimes <= 0)
		{
			_currentDefenseState = SDConstants.DefenseType.NormalDefense;
			def = Mathf.RoundToInt(originalDEF);
			setSign(shieldSign, false);
		}
		if (_currentTauntState == SDConstants.TauntType.Taunt && --tauntStateLastTimes <= 0)
		{
			_currentTauntState = SDConstants.TauntType.Normal;
			setSign(tauntSign, false);
		}
		if (_currentBlindState == SDConstants.BlindType.Blind && --blindStateLastTimes <= 0)
		{
			_currentBlindState = SDConstants.BlindType.Normal;
			blindDegree = 0;
			setSign(blindSign, false);
		}
		if (_currentHideState == SDConstants.HideType.Hide && --hideStateLastTimes <= 0)
		{
			_currentHideState = SDConstants.HideType.Normal;
			isInvisibleToEnemy = false;
			setSign(hideSign, false);
		}
		if (_currentRageState == SDConstants.RageType.Rage && --rageStateLastTimes <= 0)
		{
			_currentRageState = SDConstants.RageType.Normal;
			str = originalSTR;
			mgDamage = originalMgDamage;
			setSign(rageSign, false);
		}
		if (_currentSleepState == SDConstants.SleepType.Sleep && --sleepStateLastTimes <= 0)
		{
			_currentSleepState = SDConstants.SleepType.Normal;
			setSign(sleepSign, false);
		}
	}

	public void checkHpRegenStates()
	{
		if (isDead)
		{
			return;
		}
		if (hpRegen > 0)
		{
			_hpController.addHp(hpRegen);
		}
		if (_currentHpAddState == SDConstants.HpAddType.AddHp && --hpAddStateLastTimes <= 0)
		{
			_currentHpAddState = SDConstants.HpAddType.Normal;
			hpRegen = originalHpRegen;
			setSign(hpAddSign, false);
		}
	}

	public void checkMpRegenStates()
	{
		if (isDead)
		{
			return;
		}
		if (mpRegen > 0)
		{
			_mpController.addMp(mpRegen);
		}
		if (_currentMpAddState == SDConstants.MpAddType.AddMp && --mpAddStateLastTimes <= 0)
		{
			_currentMpAddState = SDConstants.MpAddType.Normal;
			mpRegen = 0;
			setSign(mpAddSign, false);
		}
	}

	/// <summary>
	/// Clears the negative states: poison and the like, sleep and blindness.
	/// </summary>
	public void PurifyStates()
	{
		_currentHealthState = SDConstants.HealthType.Normal;
		healthStateLastTimes = 0;
		poisonDamage = 0;
		_currentSleepState = SDConstants.SleepType.Normal;
		sleepStateLastTimes = 0;
		_currentBlindState = SDConstants.BlindType.Normal;
		blindStateLastTimes = 0;
		blindDegree = 0;
		setSign(unhealthSign, false);
		setSign(sleepSign, false);
		setSign(blindSign, false);
	}

	public void showShield() { setSign(shieldSign, true); }
	public void showTauntState() { setSign(tauntSign, true); }
	public void showSleepState() { setSign(sleepSign, true); }
	public void showBlindState() { setSign(blindSign, true); }
	public void showHideState() { setSign(hideSign, true); }
	public void showRageState() { setSign(rageSign, true); }
	public void showUnhealthState() { setSign(unhealthSign, true); }
	public void showHpAddState() { setSign(hpAddSign, true); }
	public void showMpAddState() { setSign(mpAddSign, true); }

	public void setSign(Transform sign, bool state)
	{
		if (sign)
		{
			sign.gameObject.SetActive(state);
		}
	}

	public void setOptionSignState()
	{
		optionSign.gameObject.SetActive(isOptionTarget);
	}
	#endregion

	#region death
	/// <summary>
	/// Leaves the remaining units of its side. A dead enemy pays its gold (goldRate × goldRatio ×
	/// gold rate × relic gold percent), counts for kill targets and achievements, and rolls its
	/// material drop through an SDEnemyController on the same object, if any.
	/// </summary>
	public void die()
	{
		if (isDead)
		{
			return;
		}
		isDead = true;
		resetStates();
		isOptionTarget = false;
		setOptionSignState();
		_hpController.checkIfShowHpStatus();
		unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_DIE, false);
		if (_battleUnitType == SDConstants.BattleUnitType.Hero)
		{
			_battleManager.remainingHeroUnits.Remove(this);
			return;
		}
		_battleManager.remainingEnermyUnits.Remove(this);

		SDDataManager dm = PersistentSingleton<SDDataManager>.Instance;
		SDGameManager gm = PersistentSingleton<SDGameManager>.Instance;
		int gold = Mathf.Max(1, Mathf.RoundToInt(goldRate * (float)SDConstants.goldRatio * gm.goldRate * (100 + dm.getGoldPerc()) / 100f));
		dm.ChangeCoin(gold);
		_goldController.showGold(gold);
		StartCoroutine(IEHideGold());
		dm.addTargetkilledMonsterNum(unityId);
		dm.addAchievementDataByType("killEnemy", 1);
		if (isBoss)
		{
			dm.addTargetkilledBossNum(gm.currentLevel);
			dm.addAchievementDataByType("killBoss", 1);
		}
		SDEnemyController drop = GetComponent<SDEnemyController>();
		if (drop)
		{
			if (isBoss)
			{
				drop.showDropItems();
			}
			else
			{
				drop.showDropItem();
			}
		}
	}

	public IEnumerator IEHideGold()
	{
		yield return new WaitForSeconds(1f);
		_goldController.hideGold();
	}

	/// <summary>
	/// A dead unit comes back with hpVal HP and mpVal MP; a living one just gains them.
	/// </summary>
	public void revive(int hpVal, int mpVal)
	{
		if (isDead)
		{
			isDead = false;
			_hpController.CurrentHp = 0;
			CharacterModel model = unit_character_model._currentCharacterModel;
			model._isDead = false;
			model.setReplaceImgsState(true);
			model.changeModelAnim(SDConstants.AnimName_IDLE, true);
			if (_battleUnitType == SDConstants.BattleUnitType.Hero)
			{
				_battleManager.remainingHeroUnits.Add(this);
			}
			else
			{
				_battleManager.remainingEnermyUnits.Add(this);
			}
			_hpController.checkIfShowHpStatus();
		}
		_hpController.addHp(hpVal);
		_mpController.addMp(mpVal);
	}

	/// <summary>
	/// Ends the acting unit's turn: the battle is lost (first, so a knight that dies killing the last
	/// enemy ends the run), or won, or the action bar moves on.
	/// </summary>
	public void finishAction()
	{
		if (PersistentSingleton<SDGameManager>.Instance.isGameFinished)
		{
			return;
		}
		if (_battleManager.checkGameLose())
		{
			return;
		}
		if (_battleManager.checkBattleSuccess())
		{
			_battleManager.BattleSuccess();
		}
		else
		{
			_battleManager.startActionBar(PersistentSingleton<SDGameManager>.Instance.currentLevel);
		}
	}
	#endregion

	#region animations
	public void playHurtAnimation()
	{
		unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_HURT, false);
		StartCoroutine(IEBackToIdle(0.5f));
	}

	public IEnumerator IEBackToIdle(float time)
	{
		yield return new WaitForSeconds(time);
		if (!isDead)
		{
			unit_character_model._currentCharacterModel.changeModelAnim(SDConstants.AnimName_IDLE, true);
		}
	}

	/// <summary>
	/// Moves next to the target: heroes stop moveOffset to its left, enemies to its right.
	/// </summary>
	public void playMoveTowardAnimation(Vector3 targetPos)
	{
		float offset = _battleUnitType == SDConstants.BattleUnitType.Hero ? -moveOffset : moveOffset;
		transform.DOMove(targetPos + new Vector3(offset, 0f, 0f), moveAnimTime);
	}

	public void playMoveBackAnimation()
	{
		transform.DOLocalMove(originLocalPosition, moveAnimTime);
	}

	/// <summary>
	/// A copy of the bullet flies from one point to the other in bulletMoveTime, then goes away.
	/// </summary>
	public void playBulletCastAnimation(Transform bullet, Vector3 from, Vector3 to)
	{
		if (!bullet)
		{
			return;
		}
		Transform b = Instantiate(bullet);
		b.position = from;
		b.DOMove(to, bulletMoveTime);
		StartCoroutine(IEDestroyBullet(b));
	}

	public IEnumerator IEDestroyBullet(Transform b)
	{
		yield return new WaitForSeconds(bulletMoveTime);
		Destroy(b.gameObject);
	}
	#endregion
}
