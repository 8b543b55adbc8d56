/*
 * Runs one battle scene from start to finish. In Awake it publishes the static Instance, shows the
 * intro panel on first launch and picks a random music track. Start registers pooled effects,
 * spawns the hero team and plays the level-start animation. Three seconds later, setCurrentLevel
 * clears old enemies, spawns normal enemies or a boss based on the level number, and after one
 * more second calls BattleInit. The class shares state with other code through the SDGameManager
 * singleton flags (currentLevel, isGameFinished, isGamePaused, canRevive and others). When the
 * bonus or event layers close, control goes back through _battleManager.NextBattle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Colorful;
using DG.Tweening;

public class SDGameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component wakes. If several controllers exist,
    /// it points at the last one to wake.
    /// </summary>
    public static SDGameController Instance;
    public SDBattleManager _battleManager;

    //HERO info
    public Transform[] HeroPositions;
    public Transform[] HeroEmptyEffect;

    //ENEMY info
    public Transform[] EnemyPositions;
    /// <summary>
    /// Indexed by enemy slot in addEnemy, so it needs an entry for every slot used, 0 through 4.
    /// </summary>
    public Transform[] EnemyPosBgEffect;

    public Transform heroPrefab;
    public Transform enemyPrefab;
    public Transform bossPrefab;

    public Transform heroParent;
    public Transform enemyParent;

    public Text levelText;

    public Transform introPanel;

    public Transform gameSuccessLayer;

    public Transform gameFailLayer;

    public Transform gameReviveLayer;

    public Transform gameBonusLayer;
    public Transform gameEventLayer;

    public LevelBarManager _levelBarManager;
    public CameraShake _cameraShake;

    public Image whiteEffectImage;
    public FastVignette fastVignette;

    public Animation levelStartAnim;
    public Text levelStarttext;
    public Transform nextLevelLayer;
    public Image imgBlack;

    public Image backgroundImg;
    /// <summary>
    /// Indexed by (currentLevel - 1) / 10 % 10, so it must hold ten sprites, one per band of ten
    /// levels.
    /// </summary>
    public Sprite[] backgroundSps;

    /// <summary>
    /// Uses the same index as backgroundSps, so it also needs ten entries, each with a
    /// ParticleSystem component.
    /// </summary>
    public Transform[] backgroundParticles;

    public Transform autoBattleHint;
    public Transform badgeHint;

    void Awake()
    {
        Instance = this;

        // The flag is written before the panel fades in, so the intro appears only on the first
        // run, even if the scene is left early.
        if (PlayerPrefs.GetInt("Intro_Help", 0) == 0)
        {
            PlayerPrefs.SetInt("Intro_Help", 1);
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(introPanel);
        }

        // The integer Random.Range excludes its upper bound, so this picks musicGameScene1, 2 or
        // 3.
        PersistentSingleton<SDGameManager>.Instance.audioManager.ChangeMusicTo("musicGameScene" + UnityEngine.Random.Range(1, 4));
    }


    /// <summary>
    /// Creates nine basic combat effects with 5 pooled copies each and eighteen skill or status
    /// effects with 3 each. Start calls this before any hero or enemy is created, so the pools
    /// exist before units can request effects.
    /// </summary>
    public void registerGameObjectPoolEffects()
    {
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectNormalAttack, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLightning, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectCriticalAttack, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHeal, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectSleep, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBlind, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectPoison, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBurn, 5);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHurt, 5);

        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectStorm, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBless, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectPurify, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectAOEArrow, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectFireArrow, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectBlock, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectShield, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectHide, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectRevive, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectProtect, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalHeal, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalAddMp, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalBlock, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalShield, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalHide, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalTaunt, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalBless, 3);
        SLGameObjectPool.Instance.RegisterPoolingObject(PersistentSingleton<SLEffectManager>.Instance.commonEffectLocalLightning, 3);
    }

    /// <summary>
    /// 初始化HERO
    /// </summary>
    public void setupHeroes()
    {
        //Get the hero list from local data
        List<int> heroTeamList = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();
        // Advances only for non-zero team entries, so empty slots leave no gaps. For example, team
        // [3, 0, 7] puts hero 3 at HeroPositions[0] and hero 7 at HeroPositions[1]. HeroPositions
        // needs as many entries as there are non-zero ids.
        int heroPosIndex = 0;
        for (int i = 0; i < heroTeamList.Count; i++)
        {
            if (heroTeamList[i] != 0)
            {
                //新建一个hero
                Transform hero = Instantiate(heroPrefab);
                hero.parent = heroParent;
                hero.localScale = Vector3.one;
                hero.name = "HERO" + heroTeamList[i];
                hero.localPosition = HeroPositions[heroPosIndex++].localPosition;
                // initHeroController must run before getUnitLEVEL is read, because the level check
                // below depends on the initialised unit.
                SDBattleUnit heroScript = hero.GetComponent<SDBattleUnit>();

                //初始化hero
                heroScript.initHeroController(heroTeamList[i]);

                //5阶的hero要显示扬长效果
                if (heroScript.getUnitLEVEL() == 5)
                {
                    // Only level-5 heroes get the light background. The else branch sets it off
                    // explicitly, so it never depends on the prefab's default.
                    heroScript.lightBg.gameObject.SetActive(true);
                }
                else
                {
                    heroScript.lightBg.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Recomputes three global flags from the heroes still alive. Each flag is first cleared, then
    /// set true if any remaining hero has it, which is an OR across the team. The enemy HP refresh
    /// runs after showEnemyState is recomputed, so the enemies read the new value.
    /// </summary>
    public void checkHeroesStatus()
    {
        //是否在遭遇战斗中显示敌人血条
        PersistentSingleton<SDGameManager>.Instance.showEnemyState = false;
        // Stops at the first hero that shows enemy blood, since one such hero is enough to turn
        // the flag on.
        foreach (SDBattleUnit unit in _battleManager.remainingHeroUnits)
        {
            if (unit.showEnemyBlood)
            {
                PersistentSingleton<SDGameManager>.Instance.showEnemyState = true;
                break;
            }
        }

        //根据怪物状态，显示敌人血条
        foreach (SDBattleUnit unit in _battleManager.remainingEnermyUnits)
        {
            // Enemies without an HP controller are skipped rather than dereferenced.
            if (unit._hpController != null)
            {
                unit._hpController.checkIfShowHpStatus();
            }
        }

        PersistentSingleton<SDGameManager>.Instance.openAllBonus = false;
        foreach (SDBattleUnit unit in _battleManager.remainingHeroUnits)
        {
            if (unit.openAllBonus)
            {
                PersistentSingleton<SDGameManager>.Instance.openAllBonus = true;
                break;
            }
        }

        //点击事件100%是好事件
        PersistentSingleton<SDGameManager>.Instance.alwaysGoodEvent = false;
        foreach (SDBattleUnit unit in _battleManager.remainingHeroUnits)
        {
            if (unit.alwaysGoodEvent)
            {
                PersistentSingleton<SDGameManager>.Instance.alwaysGoodEvent = true;
                break;
            }
        }
    }

    /// <summary>
    /// Updates the level label and bar, removes the previous wave, spawns the new one and then
    /// starts the delayed battle start.
    /// </summary>
    public void setCurrentLevel()
    {
        levelText.text = PersistentSingleton<SDGameManager>.Instance.currentLevel + SDGameManager.T("F");
        _levelBarManager.setUpLevelAnim();
        //清除之前的敌人
        foreach (Transform tran in enemyParent)
        {
            // Destroy is deferred to the end of the frame, so removing children while iterating
            // enemyParent is allowed. The old objects are still present while setupEnemies adds
            // the new ones in the same frame.
            Destroy(tran.gameObject);
        }

        setupEnemies(PersistentSingleton<SDGameManager>.Instance.currentLevel);
        StartCoroutine(IEBattleStart());
    }

    public IEnumerator IEBattleStart()
    {
        // By the time BattleInit runs, the 0.2 s spawn coroutines started in addEnemy have
        // finished and the enemies are visible and active.
        yield return new WaitForSeconds(1);
        _battleManager.BattleInit();

        //显示自动战斗hint
        checkAutoBattleHint();

        //checkBadge关注显示
        checkBadgeHint();
    }

    public void checkAutoBattleHint()
    {
        // The hint appears only while the autoBattleHint key is unset and the best passed level is
        // at least 5. This class never sets that key, so the hint reappears at every battle start
        // until something else does.
        if (PlayerPrefs.GetInt("autoBattleHint", 0) == 0)
        {
            if (PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 5)
            {
                autoBattleHint.gameObject.SetActive(true);
            }
            else
            {
                autoBattleHint.gameObject.SetActive(false);
            }
        }
        else
        {
            autoBattleHint.gameObject.SetActive(false);
        }
    }

    public void checkBadgeHint()
    {
        // Shows the badge hint once, on level 50. The key is saved at the same moment, so later
        // visits to level 50 keep the hint hidden.
        if (PlayerPrefs.GetInt("badgeHint", 0) == 0)
        {
            if (PersistentSingleton<SDGameManager>.Instance.currentLevel == 50)
            {
                PlayerPrefs.SetInt("badgeHint", 1);
                badgeHint.gameObject.SetActive(true);
            }
            else
            {
                badgeHint.gameObject.SetActive(false);
            }
        }
        else
        {
            badgeHint.gameObject.SetActive(false);
        }
    }

    //根据关卡设置敌人
    public void setupEnemies(int currLevel)
    {
        // Every tenth level is a boss level, for example 30, 100 or 250, and spawns a single boss
        // instead of a wave.
        if (currLevel % 10 == 0)
        {
            setupBoss(currLevel);
            return;
        }

        int tmpLevel = currLevel / 100;
        // Enemy tables use levels within a hundred, so 137 is looked up as 37. The last digit, and
        // with it fightCnt, is unchanged.
        currLevel = currLevel % 100;

        List<int> enemyList = new List<int>();//出现的怪物的LIST
        List<Dictionary<string, string>> enemyDataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("enemy");
        for (int i = 0; i < enemyDataList.Count; i++)
        {
            Dictionary<string, string> enemyData = enemyDataList[i];
            int minAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["minAppearLevel"]);
            int maxAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["maxAppearLevel"]);
            //对应关卡可以出现的怪物
            if (currLevel >= minAppearLevel && currLevel <= maxAppearLevel)
            {
                //显示出现的权重
                int appearWeight = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["appearWeight"]);
                // Boss rows are excluded from normal waves even when their level range matches.
                if (enemyData["class"] == "BOSS") continue;
                int enemyId = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["id"]);
                //存入权重数量的enemy id
                for (int j = 0; j < appearWeight; j++)
                {
                    // Each id is added appearWeight times, so a uniform index below picks ids in
                    // proportion to weight. Weights 3 and 1 give 75% and 25%. A weight of zero or
                    // less adds nothing.
                    enemyList.Add(enemyId);
                }
            }
        }

        //战斗为5场
        int fightCnt = 0;
        // The last digit sets the wave size: digits 1–2 give 1 enemy, 3–5 give 2 to 4, and 6–9
        // give 3 to 6. Only five slots are filled below, so a roll of 6 gives the same wave as 5.
        // Digit 0 never reaches here.
        if (currLevel % 10 <= 2)
        {
            fightCnt = 1;
        }
        else if (currLevel % 10 <= 5)
        {
            fightCnt = UnityEngine.Random.Range(2, 5);//不包括最大值
        }
        else if (currLevel % 10 <= 9)
        {
            fightCnt = UnityEngine.Random.Range(3, 7);//不包括最大值
        }

        // The global Unity random state is reseeded from the truncated tick count before each
        // pick. The offsets 1 to 5 give each pick a different seed even when the tick value hasn't
        // changed. This also resets the random sequence for any other code using
        // UnityEngine.Random.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks + 1);
        // Slots beyond fightCnt get id 0, which means no enemy. If no table row matches the level,
        // enemyList is empty and indexing it throws.
        int enemyId1 = fightCnt >= 1 ? enemyList[UnityEngine.Random.Range(0, enemyList.Count)] : 0;
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks + 2);
        int enemyId2 = fightCnt >= 2 ? enemyList[UnityEngine.Random.Range(0, enemyList.Count)] : 0;
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks + 3);
        int enemyId3 = fightCnt >= 3 ? enemyList[UnityEngine.Random.Range(0, enemyList.Count)] : 0;
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks + 4);
        int enemyId4 = fightCnt >= 4 ? enemyList[UnityEngine.Random.Range(0, enemyList.Count)] : 0;
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks + 5);
        int enemyId5 = fightCnt >= 5 ? enemyList[UnityEngine.Random.Range(0, enemyList.Count)] : 0;

        //设置背景
        setupEnemyBgEffect();

        // Slots are filled from 0 upward, so a wave of n enemies occupies positions 0 to n−1.
        if (enemyId1 != 0)
            addEnemy(enemyId1, 0);
        if (enemyId2 != 0)
            addEnemy(enemyId2, 1);
        if (enemyId3 != 0)
            addEnemy(enemyId3, 2);
        if (enemyId4 != 0)
            addEnemy(enemyId4, 3);
        if (enemyId5 != 0)
            addEnemy(enemyId5, 4);

    }


    public void setupEnemyBgEffect()
    {

    }

    //BOSS怪
    public void setupBoss(int currLevel)
    {
        // Levels at exact hundreds map to 100 rather than 0, so 100 and 200 both use the level-100
        // boss rows, and 230 uses the level-30 rows.
        int tmpLevel = currLevel / 100;
        currLevel = currLevel % 100;
        if (currLevel == 0)
        {
            currLevel = 100;
        }
        List<int> enemyList = new List<int>();//出现的怪物的LIST
        List<Dictionary<string, string>> enemyDataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("enemy");
        for (int i = 0; i < enemyDataList.Count; i++)
        {
            Dictionary<string, string> enemyData = enemyDataList[i];
            int minAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["minAppearLevel"]);
            int maxAppearLevel = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["maxAppearLevel"]);
            //对应关卡可以出现的怪物
            if (enemyData["class"] == "BOSS" && currLevel >= minAppearLevel && currLevel <= maxAppearLevel)
            {
                //显示出现的权重
                int appearWeight = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["appearWeight"]);
                int enemyId = PersistentSingleton<SDDataManager>.Instance.getInteger(enemyData["id"]);
                //存入权重数量的enemy id
                for (int j = 0; j < appearWeight; j++)
                {
                    enemyList.Add(enemyId);
                }
            }
        }

        //设置背景
        setupEnemyBgEffect();

        // Exactly one boss is placed in slot 0. An empty list, meaning no boss row covers this
        // level, throws here.
        int bossId = enemyList[UnityEngine.Random.Range(0, enemyList.Count)];
        addEnemy(bossId, 0, true);

        // The boss sound plays after the boss is created but while it is still hidden by the spawn
        // delay.
        PersistentSingleton<SDGameManager>.Instance.audioManager.playBossCominEffect();
    }
    /// <summary>
    /// 初始化ENEMY
    /// </summary>
    /// <param name="enemyId">Enemy identifier.</param>
    /// <param name="index">Index.</param>
    public void addEnemy(int enemyId, int index, bool isBoss = false)
    {
        //小怪的背光
        EnemyPosBgEffect[index].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);

        // The slot's background glow is set to opaque white just before, for boss and normal
        // enemies alike.
        Transform enemy;
        if (isBoss)
        {
            enemy = Instantiate(bossPrefab);
        }
        else
        {
            enemy = Instantiate(enemyPrefab);
        }
        // Starts at zero scale and inactive, so the enemy stays invisible until
        // IEShowEnemyBornAnim restores it 0.2 s later.
        enemy.localScale = Vector3.zero;
        enemy.gameObject.SetActive(false);
        enemy.parent = enemyParent;
        // The name encodes both id and slot, for example ENEMY12POS3.
        enemy.name = "ENEMY" + enemyId + "POS" + index;
        enemy.localPosition = EnemyPositions[index].localPosition;
        SDBattleUnit enemyScript = enemy.GetComponent<SDBattleUnit>();

        //初始化ENEMY
        enemyScript.initEnemyController(enemyId);

        StartCoroutine(IEShowEnemyBornAnim(enemy));
    }

    /// <summary>
    /// Makes the enemy appear after a short delay, with no tween: the scale jumps straight from
    /// zero to one.
    /// </summary>
    public IEnumerator IEShowEnemyBornAnim(Transform s)
    {
        yield return new WaitForSeconds(0.2f);
        s.localScale = Vector3.one;
        s.gameObject.SetActive(true);
    }

    /// <summary>
    /// 通关
    /// </summary>
    public void gameSuccess()
    {
        //显示领取通关奖励
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = true;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameSuccessLayer);
        SDGameSuccess successScript = gameSuccessLayer.gameObject.GetComponent<SDGameSuccess>();
        // Reported gold is the coin balance minus the balance saved at game start. For example,
        // 1500 − 1200 reports 300.
        successScript.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() - PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
    }

    public void gameFail()
    {
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = true;
        bool canrevive = true;
        // Revive is offered only after the start-game tutorial flag is 1, above level 5, and while
        // canRevive is set. playLevelStartAnim resets canRevive to true at each level start.
        if (PlayerPrefs.GetInt("tut_start_game", 0) == 1 && PersistentSingleton<SDGameManager>.Instance.currentLevel > 5 && PersistentSingleton<SDGameManager>.Instance.canRevive && canrevive)
        {
            //复活
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameReviveLayer);
            gameReviveLayer.GetComponent<RTGameRevive>().initGameRevive();
        }
        else
        {
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameFailLayer);
            // The fail layer reuses the SDGameSuccess component with the same gold-difference
            // calculation as a win.
            SDGameSuccess successScript = gameFailLayer.gameObject.GetComponent<SDGameSuccess>();
            successScript.initGameSuccessPanel(PersistentSingleton<SDDataManager>.Instance.GetCoin() - PersistentSingleton<SDGameManager>.Instance.gameStartGoldNum);
        }

    }

    /// <summary>
    /// 检测最后复活时间
    /// </summary>
    public void checkLastReviveTime()
    {
        // The default value guarantees that the first call ever counts as a new day.
        string lastReviveTime = PlayerPrefs.GetString("lastReviveTime", "19700101");
        string currTimeStr = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
        // Compares yyyyMMdd strings. When the saved day differs from today, the revive counter is
        // reset to 0 and today is saved, giving one reset per calendar day.
        if (lastReviveTime != currTimeStr)
        {
            PlayerPrefs.SetInt("reviveTimes", 0);
            PlayerPrefs.SetString("lastReviveTime", currTimeStr);
        }
    }
    /// <summary>
    /// 显示通关奖励
    /// </summary>
    public void showBonusLayer()
    {
        StartCoroutine(IEShowBonusLayer());
    }

    public IEnumerator IEShowBonusLayer()
    {
        yield return new WaitForSeconds(1);
        // The reduced scale is set before the fade-in starts, after a one-second pause and after
        // InitAllBonus has filled the layer.
        gameBonusLayer.localScale = new Vector3(0.75f, 0.75f, 1f);
        SDBonus bonus = gameBonusLayer.GetComponent<SDBonus>();
        bonus.InitAllBonus();
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(gameBonusLayer);
    }

    /// <summary>
    /// Maps bonus keys to enum values. gem maps to Potion, and any unknown or null string falls
    /// back to Gold.
    /// </summary>
    public SDConstants.BonusType getBonusType(string s)
    {
        if (s == "gold") return SDConstants.BonusType.Gold;
        if (s == "armor") return SDConstants.BonusType.Armor;
        if (s == "handheld") return SDConstants.BonusType.Handheld;
        if (s == "gem") return SDConstants.BonusType.Potion;
        if (s == "stone") return SDConstants.BonusType.Stone;
        return SDConstants.BonusType.Gold;
    }

    public void hideBonusLayer()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(gameBonusLayer);
        // The game is unpaused before NextBattle so that the next fight starts in a running state.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        _battleManager.NextBattle();
    }

    /// <summary>
    /// 显示随机事件
    /// </summary>
    public void showEventLayer()
    {
        // The event is initialised before the layer becomes visible, so the player never sees
        // stale content.
        SDRandomEvent eventScript = gameEventLayer.GetComponent<SDRandomEvent>();
        eventScript.InitEvent();
        gameEventLayer.gameObject.SetActive(true);
    }

    public void hideEventLayer()
    {
        gameEventLayer.gameObject.SetActive(false);
        _battleManager.NextBattle();
    }

    public void showWhiteFadeOutEffect()
    {
        StartCoroutine(IEShowWhiteFadeOutEffect());
    }

    public IEnumerator IEShowWhiteFadeOutEffect()
    {
        // The flash starts fully opaque, fades to transparent over 0.5 s, and is then deactivated
        // after a matching wait.
        whiteEffectImage.color = Color.white;
        whiteEffectImage.gameObject.SetActive(true);
        whiteEffectImage.DOFade(0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        whiteEffectImage.gameObject.SetActive(false);
    }

    public void playLevelStartAnim()
    {
        int currLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        PersistentSingleton<SDGameManager>.Instance.canRevive = true;
        // Single-digit levels are padded, so level 7 shows as "07" followed by the translated
        // suffix. Pause and revive state are reset for the new level first.
        levelStarttext.text = (currLevel < 10 ? "0" : "") + currLevel + SDGameManager.T("F");
        ShowStartAnimation();

        setupBackgroundImg();
    }

    public void ShowStartAnimation()
    {
        levelStartAnim.gameObject.SetActive(true);

    }

    public void playNextLevelAnim()
    {
        //替换背景图
        setupBackgroundImg();

        nextLevelLayer.gameObject.SetActive(true);
        imgBlack.gameObject.SetActive(true);
        // The alpha is reset to full black because the previous run of IEPlayNextLevelAnim faded
        // it to zero.
        imgBlack.color = Color.black;
        StartCoroutine(IEPlayNextLevelAnim());
    }

    //check背景图
    public void setupBackgroundImg()
    {
        int currLevel = PersistentSingleton<SDGameManager>.Instance.currentLevel;
        // Levels 1–10 use index 0, 11–20 use 1, and 91–100 use 9. Level 101 wraps back to 0, so
        // each boss level shares the band of the nine levels before it.
        int tmpLevel = (currLevel - 1) / 10 % 10;
        //0-9色块
        backgroundImg.sprite = backgroundSps[tmpLevel];
        //显示效果
        showParticle(tmpLevel);
    }

    public void showParticle(int index)
    {
        // All particle systems are turned off first, so only the one for the current band stays
        // active.
        foreach (Transform par in backgroundParticles)
        {
            par.gameObject.SetActive(false);
        }
        backgroundParticles[index].gameObject.SetActive(true);
        backgroundParticles[index].GetComponent<ParticleSystem>().Play();
    }

    public IEnumerator IEPlayNextLevelAnim()
    {
        float animTime = 0.3f;
        // Steps the overlay from black to 0.7, 0.5 and then 0 alpha, 0.3 s each. The layer is
        // hidden when the last fade starts, while imgBlack stays active and finishes fading on its
        // own.
        imgBlack.DOFade(0.7f, animTime);
        yield return new WaitForSeconds(animTime);
        imgBlack.DOFade(0.5f, animTime);
        yield return new WaitForSeconds(animTime);
        imgBlack.DOFade(0, animTime);
        nextLevelLayer.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Counts how many times a battle scene has started, saved across sessions.
        PlayerPrefs.SetInt("battleTimes", PlayerPrefs.GetInt("battleTimes", 0) + 1);
        // Pools are registered first, then heroes are spawned, then the level intro is shown.
        // Enemies come only after the delay in IEStartGame.
        registerGameObjectPoolEffects();
        setupHeroes();
        playLevelStartAnim();
        StartCoroutine(IEStartGame());
    }

    public IEnumerator IEStartGame()
    {
        // The three-second wait leaves room for the level-start animation before enemies are
        // spawned.
        yield return new WaitForSeconds(3);
        setCurrentLevel();
    }

    public void showSkillCameraEffect()
    {
        // The vignette stays on until hideSkillCameraEffect is called, while the shake is
        // triggered once.
        fastVignette.enabled = true;
        _cameraShake.shake();
    }

    public void hideSkillCameraEffect()
    {
        fastVignette.enabled = false;
    }
}
