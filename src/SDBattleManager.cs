/*
 * Runs a turn-based battle between hero- and enemy-tagged units and drives its targeting, potions,
 * level progression and a recurring free-coin pickup. BattleInit collects units from the scene,
 * sorts them by speed and hands them to the action bar. Each NextActionUnit call then moves the
 * front unit of allUnits to the back and, when that unit can act, lets an enemy or an
 * auto-battling hero act at once or shows the panel and waits for the player. While waiting,
 * Update reads mouse clicks through a 2D raycast to pick a skill or potion target. HandleAction
 * starts the skill only when the picked target's tag matches the skill's target tag. Shared
 * singleton flags (isGamePaused, isUsingPotion, isGameFinished, currentLevel) tie the turn loop to
 * the UI, win/lose handling and revival.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SDBattleManager : MonoBehaviour
{
    /// <summary>
    /// Unit whose turn it is; NextActionUnit sets it, and it is the caster passed to skills and to
    /// every potion function.
    /// </summary>
    public SDBattleUnit currentActionUnit;
    /// <summary>
    /// Chosen target; HandleAction only acts when targetUnitTag equals the current skill's
    /// TargetTag, so both fields must be set together.
    /// </summary>
    public SDBattleUnit targetUnit;
    /// <summary>
    /// Derived from the unit's battle type in checkCurrentUnitTag; decides between the hero and the
    /// enemy branch of a turn.
    /// </summary>
    public string currentActionUnitTag;
    public string targetUnitTag;
    public SDActionPanelController currentActionPanel;
    public SDBasicSkillController currentSkill;
    public SDActionBarManager actionBarManager;
    /// <summary>
    /// Turn queue: sorted by speed in BattleInit, then rotated front-to-back each turn. Dead units
    /// keep their slot and are skipped when reached.
    /// </summary>
    public List<SDBattleUnit> allUnits;
    public List<SDBattleUnit> allHeroUnits;
    public List<SDBattleUnit> allEnermyUnits;
    /// <summary>
    /// Built in BattleInit from heroes not dead at that moment; used for random enemy targeting and
    /// for the loss check.
    /// </summary>
    public List<SDBattleUnit> remainingHeroUnits;
    /// <summary>
    /// Holds every tagged enemy that has an SDBattleUnit; an empty list stops the turn loop and
    /// counts as battle success.
    /// </summary>
    public List<SDBattleUnit> remainingEnermyUnits;
    /// <summary>
    /// True only during a manual hero turn; Update ignores input unless it is set.
    /// </summary>
    public bool isWaitingPlayerAction;

    /// <summary>
    /// Base delay: the action bar restarts after 0.1 s and the next unit is picked after twice
    /// this, 0.2 s.
    /// </summary>
    private float WAIT_FOR_NEXT_UNIT_TIME = 0.1f;
    private Ray targetChooseRay;
    private RaycastHit targetHit;

    public Transform actionPanelPos;
    public Transform actionPanelHidePos;
    public LayerMask mask;

    public SDGameController gameManager;
    public SDGameUIController gameUIController;

    /// <summary>
    /// Input cooldown: Update returns early while this is positive, so after a click sets it to 0.5
    /// further clicks are ignored for about half a second.
    /// </summary>
    public float countDownTime;

    public Transform potionButton;
    public Transform cancelButton;
    public Transform potionPanel;

    /// <summary>
    /// Tag of the side a potion may be used on, or AUTO_TARGET_TAG for potions applied without
    /// picking a unit.
    /// </summary>
    public string potionTarget;
    /// <summary>
    /// Key that startUsePotion matches to pick the effect.
    /// </summary>
    public string potionFuncionName;
    public SDBattleUnit potionTargetUnit;
    /// <summary>
    /// Passed straight to the potion functions; each effect decides what param1 and param2 mean.
    /// </summary>
    public int param1 = 1;
    public int param2 = 1;

    public RTPotionFunctions f;

    public Transform skillDetailPanel;

    public Transform freeCoin;
    public Transform coinImg;
    public Transform goldTarget;

    public Transform skilCastCenterPos;

    public RTAchieveLead achieveLead;

    void Awake()
    {
        // Showing the first free coin after 120 s starts a cycle, since showFreeCoin schedules
        // itself again each time it runs.
        actionBarManager = GetComponentInChildren<SDActionBarManager>();
        Invoke("showFreeCoin", 120f);
    }

    void Update()
    {
        // Debounce: nothing else in Update runs until the cooldown has expired.
        if (countDownTime > 0)
        {
            countDownTime -= Time.deltaTime;
            return;
        }
        // The branches are tried in priority order: auto battle, then potion use, then normal
        // target picking, which also requires the game to be unpaused.
        if (isWaitingPlayerAction)
        {
            //自动战斗
            if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
            {
                // Auto battle switched on during a manual turn: the waiting flag is cleared first
                // so the next frame does not repeat this, then a skill and target are picked and
                // the turn is played.
                isWaitingPlayerAction = false;
                currentActionPanel.hideActionPanel();
                potionButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
                currentActionPanel.chooseASkillFromSkillGroup();
                chooseAutoBattleTarget();
                HandleAction();
            }
            else if (PersistentSingleton<SDGameManager>.Instance.isUsingPotion)
            {
                //自动加状态药水值不选择目标
                if (potionTarget == SDConstants.AUTO_TARGET_TAG)
                {
                    startUsePotion(potionFuncionName);
                    cancelButton.gameObject.SetActive(false);
                    return;
                }

                //药水作用于目标
                if (Input.GetMouseButtonDown(0))
                {
                    // Same debounce as in the skill branch, set before the raycast whatever it
                    // hits.
                    countDownTime = 0.5f;
                    targetChooseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // The ray origin's x and y are used as a 2D point; casting with a zero
                    // direction returns the collider under that point.
                    Vector2 vecPos = new Vector2(targetChooseRay.origin.x, targetChooseRay.origin.y); //将Ray的x，y坐标交给二维向量
                    // Distance 10, limited to the mask layers; the debug flag draws the ray in
                    // blue.
                    RaycastHit2D hit2d = MMDebug.RayCast(vecPos, Vector2.zero, 10f, mask, Color.blue, true);
                    if (hit2d)
                    {
                        GameObject g = hit2d.transform.gameObject;
                        // A unit on the potion's side takes the potion, then the cancel button and
                        // target markers are cleared.
                        if (g.tag == potionTarget)
                        {
                            potionTargetUnit = g.GetComponentInParent<SDBattleUnit>();
                            startUsePotion(potionFuncionName);
                            cancelButton.gameObject.SetActive(false);
                            hideOptionalTarget();
                        }
                        else if (g.tag == SDConstants.ENERMY_TAG || g.tag == SDConstants.HERO_TAG)
                        {
                            playJumpAnim(g);
                        }
                    }
                }
            }
            else if (!PersistentSingleton<SDGameManager>.Instance.isGamePaused)
            {
                //选择攻击技能目标
                if (Input.GetMouseButtonDown(0))
                {
                    countDownTime = 0.5f;
                    targetChooseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 vecPos = new Vector2(targetChooseRay.origin.x, targetChooseRay.origin.y); //将Ray的x，y坐标交给二维向量
                    RaycastHit2D hit2d = MMDebug.RayCast(vecPos, Vector2.zero, 10f, mask, Color.blue, true);
                    if (hit2d)
                    {
                        GameObject g = hit2d.transform.gameObject;
                        if (g.tag == SDConstants.ENERMY_TAG || g.tag == SDConstants.HERO_TAG)
                        {
                            // Only units marked by showKnightSkillTarget are accepted; clicks on
                            // other units are ignored here.
                            if (g.GetComponentInParent<SDBattleUnit>().isOptionTarget)
                            {
                                // The skill is read at click time, so a skill switched on the
                                // panel after the turn began is the one used.
                                currentSkill = currentActionPanel._currentSkill;
                                targetUnit = g.GetComponentInParent<SDBattleUnit>();
                                targetUnitTag = g.tag;
                                Debug.Log("目标为：" + targetUnitTag + " name:" + targetUnit.name);
                                playJumpAnim(g);
                                HandleAction();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Feedback for a click on a unit that cannot be chosen: it only plays on a living unit that is
    /// not the acting unit and is not marked as a valid target.
    /// </summary>
    public void playJumpAnim(GameObject obj)
    {
        SDBattleUnit unit = obj.GetComponentInParent<SDBattleUnit>();
        if (unit != null && !unit.isDead && !unit.isOptionTarget && currentActionUnit != unit)
        {
            StartCoroutine(IEJumpAnim(unit.unit_character_model._currentCharacterModel));
        }
    }

    /// <summary>
    /// Plays the jump once, then after 0.6 s returns the model to its looping idle animation.
    /// </summary>
    public IEnumerator IEJumpAnim(CharacterModel model)
    {
        model.changeModelAnim(SDConstants.AnimName_JUMP, false); //播放动画前进

        yield return new WaitForSeconds(0.6f);

        model.changeModelAnim(SDConstants.AnimName_IDLE, true); //角色待机
    }

    /// <summary>
    /// A negative index means no skill, so the panel is hidden; otherwise the scale is reset to 1
    /// before the fade-in and slot 0 is filled with the skill and its MP cost for the acting hero.
    /// </summary>
    public void showSkillDetail(int skillIndex, int mpConsume)
    {
        if (skillIndex >= 0)
        {
            //select unit
            skillDetailPanel.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(skillDetailPanel);
            SDSkillDetailController skillDetail = skillDetailPanel.GetComponent<SDSkillDetailController>();
            skillDetail.addSkill(0, skillIndex, string.Empty, mpConsume, currentActionUnit._heroController);
        }
        else
        {
            hideSkillDetail();
        }
    }

    public void hideSkillDetail()
    {
        // Fades out only when the panel is active, so a hidden panel is not animated again.
        if (skillDetailPanel.gameObject.activeSelf)
        {
            PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(skillDetailPanel);
        }
    }

    /// <summary>
    /// Rebuilds every unit list from the scene's tags on each call, which lets reviveAllKnights
    /// rerun it after new heroes are spawned.
    /// </summary>
    public void BattleInit()
    {
        PersistentSingleton<SDGameManager>.Instance.isGaming = true;
        isWaitingPlayerAction = false;
        allUnits = new List<SDBattleUnit> ();
        allHeroUnits = new List<SDBattleUnit> ();
        allEnermyUnits = new List<SDBattleUnit> ();
        remainingHeroUnits = new List<SDBattleUnit> ();
        remainingEnermyUnits = new List<SDBattleUnit> ();

        GameObject[] heroUnits = GameObject.FindGameObjectsWithTag (SDConstants.HERO_TAG);
        GameObject[] enmeryUnits = GameObject.FindGameObjectsWithTag (SDConstants.ENERMY_TAG);
        foreach (GameObject go in heroUnits)
        {
            // A hero's tag may sit on a child object, so the unit is found upward through the
            // parents.
            SDBattleUnit unit = go.GetComponentInParent<SDBattleUnit> ();
            unit._battleManager = this;
            allHeroUnits.Add (unit);
            // Dead heroes stay in allHeroUnits and allUnits but not in remainingHeroUnits.
            if (!unit.isDead)
            {
                remainingHeroUnits.Add (unit);
            }
            allUnits.Add (unit);
        }
        foreach (GameObject go in enmeryUnits)
        {
            // For enemies the component must be on the tagged object itself; tagged objects
            // without it are skipped.
            if (go.GetComponent<SDBattleUnit> () != null)
            {
                SDBattleUnit unit = go.GetComponent<SDBattleUnit> ();
                unit._battleManager = this;
                allEnermyUnits.Add (unit);
                remainingEnermyUnits.Add (unit); //GameObject[] 得到所有角色的GameObject，然后依次添加到List从allBattleUnits
                allUnits.Add (unit);
            }
        }
        // Sorting before ActionInit means the action bar receives the list already in speed order.
        ListUnitActionOrder ();
        actionBarManager.ActionInit (allUnits);
        gameManager.checkHeroesStatus ();
    }

    public void showNextActionUnit()
    {
        StartCoroutine(IEShowNextActionUnit());
    }

    public IEnumerator IEShowNextActionUnit()
    {
        // Waits 0.2 s before choosing the next unit.
        yield return new WaitForSeconds(WAIT_FOR_NEXT_UNIT_TIME * 2);
        NextActionUnit(); //启动转换下一个行动角色
    }

    public IEnumerator IEStartActionBar(int currentActionLevel)
    {
        yield return new WaitForSeconds(WAIT_FOR_NEXT_UNIT_TIME);
        // The level captured at start must still be current after the 0.1 s wait; if the level
        // changed in between, this start is dropped.
        if (currentActionLevel == PersistentSingleton<SDGameManager>.Instance.currentLevel)
        {
            Debug.Log("startActionBar " + currentActionLevel);
            actionBarManager.refreshAllUnitStates();
            actionBarManager.startAction(); //调用怪物行动计算 进度条恢复
        }
    }

    public void startActionBar(int currentActionLevel)
    {
        StartCoroutine(IEStartActionBar(currentActionLevel));
    }

    /// <summary>
    /// Loss is declared when the remaining list is empty or every hero in it is dead, for example
    /// three listed heroes all with isDead set. Both cases pause the game and call BattleFail
    /// before returning true.
    /// </summary>
    public bool checkGameLose()
    {
        bool isGameLose = false;
        if (remainingHeroUnits.Count == 0)
        {
            //游戏失败
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            isGameLose = true;
            BattleFail();
        }
        else
        {
            isGameLose = true;

            foreach (var rhu in remainingHeroUnits)
            {
                if (!rhu.isDead)
                {
                    isGameLose = false;
                    break;
                }
            }

            if (isGameLose)
            {
                PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
                //游戏失败
                BattleFail();
            }
        }
        return isGameLose;
    }

    /// <summary>
    /// Success depends only on the enemy list being empty; removing defeated enemies from
    /// remainingEnermyUnits is up to the caller.
    /// </summary>
    public bool checkBattleSuccess()
    {
        bool isBattleSuccess = false;
        if (remainingEnermyUnits.Count == 0)
        {
            isBattleSuccess = true;
        }
        return isBattleSuccess;
    }

    public void BattleSuccess()
    {
        // Every tenth level (10, 20, 30…) pauses and opens the bonus layer instead of advancing
        // straight away.
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 == 0)
        {
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            gameManager.showBonusLayer();
        }
        else
        {
            NextBattle();
        }
    }

    public void NextActionUnit()
    {
        // With either side empty no unit is chosen and the loop stops.
        if (remainingEnermyUnits.Count == 0)
        {
            return;
        }
        if (remainingHeroUnits.Count == 0)
        {
            return;
        }
        if (currentActionUnit != null)
        {
            // Hides the previous unit's turn marker before a new one is shown.
            currentActionUnit.actionSign.gameObject.SetActive(false);
        }
        // Rotation example: [A, B, C] makes A current and leaves [B, C, A], so the order repeats
        // after one full round.
        currentActionUnit = allUnits [0]; //取出第一个元素
        allUnits.Remove (allUnits [0]); //移除 第一个元素 （整个列表下面的元素会往上挪一位）
        allUnits.Add (currentActionUnit); //把索引值为0的东东放到最后 然后重新生成一个当前行动角色

        // Dead units are skipped by recursing to the next unit in the queue.
        if (currentActionUnit.isDead)
        {
            NextActionUnit();
            return;
        }

        // A sleeping unit still has its states and regeneration ticked, so sleep can wear off, but
        // it gets no marker, panel or action.
        if (currentActionUnit._currentSleepState == SDConstants.SleepType.Sleep)
        {
            currentActionUnit.checkStates();
            currentActionUnit.checkHpRegenStates();
            currentActionUnit.checkMpRegenStates();
        }
        else
        {
            currentActionUnit.actionSign.gameObject.SetActive(true);
            currentActionPanel = currentActionUnit._apController;
            checkCurrentUnitTag();
            currentActionUnit.checkStates();
            currentActionUnit.checkHpRegenStates();
            currentActionUnit.checkMpRegenStates();
            // State ticks such as damage over time can kill the unit, so death is checked again
            // before it acts.
            if (currentActionUnit.isDead)
            {
                return;
            }
            if (currentActionUnitTag == SDConstants.HERO_TAG)
            { //行动的角色标签为hero
                if (PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle)
                {
                    currentActionPanel.chooseASkillFromSkillGroup();
                    chooseAutoBattleTarget();
                    HandleAction();
                }
                else
                {
                    currentActionPanel.showActionPanel();
                    potionButton.gameObject.SetActive(true);
                    cancelButton.gameObject.SetActive(false);
                    isWaitingPlayerAction = true;
                }
            }
            else
            {
                // Enemies show their panel and then attack a hero at once, with no player input.
                currentActionPanel.showActionPanel();
                chooseRandomHeroToAttack();
                HandleAction();
            }
        }
    }

    /// <summary>
    /// Picks a random remaining hero, then overrides it with the first taunting hero in list order.
    /// The list must not be empty; NextActionUnit checks this before any unit acts.
    /// </summary>
    public void chooseRandomHeroToAttack()
    {
        currentSkill = currentActionPanel._currentSkill;
        int randomIndex = Random.Range(0, remainingHeroUnits.Count);
        targetUnit = remainingHeroUnits[randomIndex];
        foreach (var rhu in remainingHeroUnits)
        {
            if (rhu._currentTauntState == SDConstants.TauntType.Taunt)
            {
                targetUnit = rhu;
                break;
            }
        }
        targetUnitTag = SDConstants.HERO_TAG;
    }

    /// <summary>
    /// Hero-side skills use the skill's preset auto-battle target when one is set, otherwise a
    /// random remaining hero. Enemy-side skills always take the first remaining enemy.
    /// </summary>
    public void chooseAutoBattleTarget()
    {
        currentSkill = currentActionPanel._currentSkill;
        if (currentSkill.TargetTag == SDConstants.HERO_TAG)
        {
            targetUnitTag = SDConstants.HERO_TAG;
            if (currentSkill._autoBattleTarget)
            {
                targetUnit = currentSkill._autoBattleTarget;
            }
            else
            {
                int randomIndex = Random.Range(0, remainingHeroUnits.Count);
                targetUnit = remainingHeroUnits[randomIndex];
            }
        }
        else
        {
            targetUnitTag = SDConstants.ENERMY_TAG;
            targetUnit = remainingEnermyUnits[0];
        }
    }

    public void checkCurrentUnitTag()
    {
        if (currentActionUnit._battleUnitType == SDConstants.BattleUnitType.Hero)
        {
            currentActionUnitTag = SDConstants.HERO_TAG;
        }
        else
        {
            currentActionUnitTag = SDConstants.ENERMY_TAG;
        }
    }

    /// <summary>
    /// Reports the cleared level to analytics and achievements, updates the saved max level, may
    /// end the run on hundred-level milestones, and otherwise advances to the next level.
    /// </summary>
    public void NextBattle()
    {
        Debug.Log("Battle success!");
        Umeng.GA.StartLevel("" + PersistentSingleton<SDGameManager>.Instance.currentLevel);
        Umeng.Analytics.Event("level" + PersistentSingleton<SDGameManager>.Instance.currentLevel, "" + PersistentSingleton<SDGameManager>.Instance.currentLevel);

        //提交游戏中心成就 pass assessment map
        achieveLead.submitAchievement(PersistentSingleton<SDGameManager>.Instance.currentLevel);

        // The saved max only grows. Clearing 37 when the max is 36 stores 37; clearing level 40
        // stores 41, so the next block's first level is unlocked.
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel > PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel())
        {
            if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 10 == 0)
            {
                PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
            }
            else
            {
                PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel);
            }
        }

        // On multiples of 100 the run can end with GameSuccess instead of advancing. Level 100
        // ends on the first clear (tracked by a PlayerPrefs flag) or while the dimension is below
        // 1; level 500 always ends; other hundreds end when the dimension is below level/100, e.g.
        // level 300 with dimension 2 ends since 2 < 3.
        if (PersistentSingleton<SDGameManager>.Instance.currentLevel % 100 == 0)
        {
            if (PersistentSingleton<SDGameManager>.Instance.currentLevel == 100)
            { //通关第100关
                if (PlayerPrefs.GetInt("firstTimePass100", 0) == 0)
                {
                    Debug.Log("Pass 100th level");
                    PlayerPrefs.SetInt("firstTimePass100", 1); //为了充值打点用
                    //每次新通关的第一次都是未通关地图的首关
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
                    GameSuccess();
                    return;
                }
                else
                {
                    //没有通关 第二次战斗
                    if (PersistentSingleton<SDDataManager>.Instance.GetDimension() < 1)
                    {
                        PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
                        GameSuccess();
                        return;
                    }
                }
            }
            else if (PersistentSingleton<SDGameManager>.Instance.currentLevel == 500)
            { //通关第500关
                if (PlayerPrefs.GetInt("firstTimePass500", 0) == 0)
                {
                    Debug.Log("Pass 500th level");
                    PlayerPrefs.SetInt("firstTimePass500", 1);
                    //每次新通关的第一次都是未通关地图的首关
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
                    GameSuccess();
                    return;
                }
                else
                {
                    //没有通关 第二次战斗
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
                    GameSuccess();
                    return;
                }
            }
            else
            {
                int level = PersistentSingleton<SDGameManager>.Instance.currentLevel;
                if (PersistentSingleton<SDDataManager>.Instance.GetDimension() < (level / 100))
                {
                    PersistentSingleton<SDDataManager>.Instance.SetMaxPassLevel(PersistentSingleton<SDGameManager>.Instance.currentLevel + 1);
                    GameSuccess();
                    return;
                }
            }
        }

        // Normal path: advance the level, reset the used state of every skill group of the
        // surviving heroes, then play the transition and set up the level.
        PersistentSingleton<SDGameManager>.Instance.currentLevel++;

        foreach (var hu in remainingHeroUnits)
        {
            foreach (var sgc in hu._apController.skillGroups)
            {
                sgc.setUnused();
            }
        }

        gameManager.playNextLevelAnim();

        gameManager.setCurrentLevel();
    }

    public void reviveAllKnights()
    {
        StartCoroutine(IEReviveAllKnights());
    }

    /// <summary>
    /// Destroys all hero objects, spawns new heroes, rebuilds the lists with BattleInit, then
    /// unpauses and clears the finished flag. Destroy only takes effect at the end of the frame, so
    /// the wait before BattleInit keeps its tag search from finding the old heroes.
    /// </summary>
    public IEnumerator IEReviveAllKnights()
    {
        gameUIController.refreshSpeedBtn();
        PersistentSingleton<SLEffectManager>.Instance.playCommonEffectRevive(skilCastCenterPos.position);

        for (int i = 0; i < allHeroUnits.Count; i++)
        {
            Destroy(allHeroUnits[i].gameObject);
        }
        yield return new WaitForSeconds(0.5f);
        gameManager.setupHeroes();
        yield return new WaitForSeconds(0.5f);
        BattleInit();
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0.5f);
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
        PersistentSingleton<SDGameManager>.Instance.isGameFinished = false;
    }

    public void GameSuccess()
    {
        // Does nothing once isGameFinished is set, so repeated success checks only report once.
        if (!PersistentSingleton<SDGameManager>.Instance.isGameFinished)
        {
            gameManager.gameSuccess(); 
        }
    }

    public void BattleFail()
    {
        // Guarded by the same flag, so several loss checks in a row report the failure only once.
        if (!PersistentSingleton<SDGameManager>.Instance.isGameFinished)
        {
            gameManager.gameFail();
        }

    }

    public void HandleAction()
    {
        // When the tags differ nothing happens and the turn does not advance; when they match, the
        // target markers are cleared before the skill runs.
        if (targetUnitTag == currentSkill.TargetTag)
        {
            hideOptionalTarget();
            currentSkill.StartSkill(currentActionUnit, targetUnit);
        }
    }

    /// <summary>
    /// Exchange sort into descending speed: whenever a later unit is faster it swaps into slot i.
    /// Speeds [3, 5, 4] become [5, 3, 4] and then [5, 4, 3].
    /// </summary>
    public void ListUnitActionOrder()
    {
        for (int i = 0; i < allUnits.Count; i++)
        {
            for (int j = i + 1; j < allUnits.Count; j++)
            {
                int speedA = allUnits[i].getUnitSpeed();
                int speedB = allUnits[j].getUnitSpeed();
                if (speedB > speedA)
                {
                    swapTwoUnit(i, j);
                }
            }
        }
        for (int i = 0; i < allUnits.Count; i++)
        {
            int speed = allUnits[i].getUnitSpeed(); //找到所有单位集合中的 speed
        }
    }

    public void swapTwoUnit(int i, int j) //交换两个单位的位置
    {
        SDBattleUnit temp = allUnits[i];
        allUnits[i] = allUnits[j];
        allUnits[j] = temp;
    }

    //药水按钮点击
    public void potionBtnTapped()
    {
        // Opens only during a manual hero turn when no potion is pending; it pauses the game,
        // which also disables normal target clicks in Update.
        if (isWaitingPlayerAction)
        {
            if (PersistentSingleton<SDGameManager>.Instance.isUsingPotion)
            {
                return;
            }

            // Panel shown at 0.75 scale before the fade-in, then filled by its own controller.
            potionPanel.localScale = new Vector3(0.75f, 0.75f, 1f);
            PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(potionPanel);
            PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
            RTPotionPanel potionP = potionPanel.GetComponent<RTPotionPanel>();
            potionP.initPotionPanel();
        }
    }

    public void startUsePotion(string functionName)
    {
        // Dispatches by name to the potion functions with the acting unit as user. Area effects
        // (damageAll, poisonAll, killSelfPoisonAll, damageSelf) ignore potionTargetUnit. An
        // unknown name applies nothing.
        if (functionName == "addHP")
        {
            f.addHp(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "addMP")
        {
            f.addMp(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "hpRegenPerTurn")
        {
            f.hpRegenPerTurn(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "mpRegenPerTurn")
        {
            f.mpRegenPerTurn(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "addHpAndMp")
        {
            f.addHpAndMp(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "revive")
        {
            // Revive on a living target falls back to restoring HP and MP with the same
            // parameters.
            if (potionTargetUnit.isDead)
            {
                f.revive(currentActionUnit, potionTargetUnit, param1, param2);
            }
            else
            {
                f.addHpAndMp(currentActionUnit, potionTargetUnit, param1, param2);
            }
        }
        else if (functionName == "poison")
        {
            f.poison(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "damage")
        {
            f.damage(currentActionUnit, potionTargetUnit, param1);
        }
        else if (functionName == "damageAll")
        {
            f.damageAll(currentActionUnit, param1);
        }
        else if (functionName == "poisonAll")
        {
            f.poisonAll(currentActionUnit, param1, param2);
        }
        else if (functionName == "addStr")
        {
            f.addStr(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "addDef")
        {
            f.addDef(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "blind")
        {
            f.blind(currentActionUnit, potionTargetUnit, param1, param2);
        }
        else if (functionName == "killSelfPoisonAll")
        {
            f.killSelfPoisonAll(currentActionUnit, param1, param2);
        }
        else if (functionName == "damageSelf")
        {
            f.DamageSelfAndRandomEnemy(currentActionUnit, param1, param2);
        }
        else if (functionName == "addHPPercentage")
        { 
            f.hpRegenPercentage(currentActionUnit, potionTargetUnit, param1, param2);
        }

        // Cleared after every dispatch, including unknown names, so Update leaves the potion
        // branch.
        PersistentSingleton<SDGameManager>.Instance.isUsingPotion = false;

    }

    /// <summary>
    /// Marks valid targets for the current skill and clears the other side. Dead heroes are
    /// markable only when showDieTarget is set, and dead enemies never are. Any other target tag
    /// leaves the flags unchanged.
    /// </summary>
    public void showKnightSkillTarget(bool showDieTarget = false)
    {
        if (currentActionPanel._currentSkill.TargetTag == SDConstants.HERO_TAG)
        { 
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                if (allHeroUnits[i].isDead && !showDieTarget)
                {
                    allHeroUnits[i].isOptionTarget = false;
                }
                else
                {
                    allHeroUnits[i].isOptionTarget = true;
                }

                allHeroUnits[i].setOptionSignState();
            }
            for (int i = 0; i < allEnermyUnits.Count; i++)
            {
                allEnermyUnits[i].isOptionTarget = false;

                allEnermyUnits[i].setOptionSignState();
            }
        }
        else if (currentActionPanel._currentSkill.TargetTag == SDConstants.ENERMY_TAG)
        {
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                allHeroUnits[i].isOptionTarget = false;

                allHeroUnits[i].setOptionSignState();
            }
            for (int i = 0; i < allEnermyUnits.Count; i++)
            {
                if (allEnermyUnits[i].isDead)
                {
                    allEnermyUnits[i].isOptionTarget = false;
                }
                else
                {
                    allEnermyUnits[i].isOptionTarget = true;
                }

                allEnermyUnits[i].setOptionSignState();
            }
        }
    }
    /// <summary>
    /// Hero flags are only redrawn, not changed, so heroes keep whatever isOptionTarget they
    /// already had; enemies are cleared.
    /// </summary>
    public void showKnightSkillTargetSelf()
    {
        if (currentActionPanel._currentSkill.TargetTag == SDConstants.HERO_TAG)
        { 
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                allHeroUnits[i].setOptionSignState();
            }
            for (int i = 0; i < allEnermyUnits.Count; i++)
            {
                allEnermyUnits[i].isOptionTarget = false;

                allEnermyUnits[i].setOptionSignState();
            }
        }
    }

    /// <summary>
    /// Same marking as showKnightSkillTarget, but keyed by the potion's target tag; auto-target
    /// potions mark nothing.
    /// </summary>
    public void showPotionTarget(bool showDieTarget = false)
    {
        if (potionTarget == SDConstants.AUTO_TARGET_TAG)
        {
            return;
        }
        if (potionTarget == SDConstants.HERO_TAG)
        { 
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                if (allHeroUnits[i].isDead && !showDieTarget)
                {
                    allHeroUnits[i].isOptionTarget = false;
                }
                else
                {
                    allHeroUnits[i].isOptionTarget = true;
                }

                allHeroUnits[i].setOptionSignState();
            }
            for (int i = 0; i < allEnermyUnits.Count; i++)
            {
                allEnermyUnits[i].isOptionTarget = false;

                allEnermyUnits[i].setOptionSignState();
            }
        }
        else if (potionTarget == SDConstants.ENERMY_TAG)
        {
            for (int i = 0; i < allHeroUnits.Count; i++)
            {
                allHeroUnits[i].isOptionTarget = false;

                allHeroUnits[i].setOptionSignState();
            }
            for (int i = 0; i < allEnermyUnits.Count; i++)
            {
                if (allEnermyUnits[i].isDead)
                {
                    allEnermyUnits[i].isOptionTarget = false;
                }
                else
                {
                    allEnermyUnits[i].isOptionTarget = true;
                }

                allEnermyUnits[i].setOptionSignState();
            }
        }
    }

    public void hideOptionalTarget()
    {
        // Clears and redraws the marker on every unit, dead or alive.
        for (int i = 0; i < allUnits.Count; i++)
        {
            allUnits[i].isOptionTarget = false;
            allUnits[i].setOptionSignState();
        }
    }

    public void showFreeCoin()
    {
        // At most five pickups are offered, counted by freeCoinGetTimes. The coin slides from x
        // 700 to -700 over 30 s, and SetUpdate(true) makes the tween ignore Time.timeScale.
        if (PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes < 5)
        {
            freeCoin.gameObject.SetActive(true);
            freeCoin.localPosition = new Vector3(700f, freeCoin.localPosition.y, 0);
            freeCoin.DOLocalMove(new Vector3(-700f, freeCoin.localPosition.y, 0), 30f).SetUpdate(true);
        }
        // Rescheduled every time, even after the cap is reached, so the check repeats every 120 s.
        Invoke("showFreeCoin", 120f);
    }

    /// <summary>
    /// The amount comes from one random remaining enemy: gold rate × goldRatio × goldRate, rounded,
    /// then times ratio. For example 3 × 2 × 1.5 = 9 coins per ratio step; with no enemies left the
    /// base is 10.
    /// </summary>
    public int getRandomEnemyCoin(int ratio)
    {
        int goldCoin = 10;
        if(remainingEnermyUnits.Count != 0){
            int randomIndex = UnityEngine.Random.Range(0, remainingEnermyUnits.Count);
            int goldCoinTemp = Mathf.RoundToInt((float)remainingEnermyUnits[randomIndex].getUnitGoldRate() * (float)SDConstants.goldRatio * PersistentSingleton<SDGameManager>.Instance.goldRate);
            goldCoin = goldCoinTemp;
        }

        return goldCoin * ratio;
    }

    public void showFreeCoinAnim()
    {
        StartCoroutine(IEShowFreeCoinAnim());
    }

    public void hideFreeCoin()
    {
        freeCoin.gameObject.SetActive(false);
    }

    /// <summary>
    /// The coin image fades in at the pickup's spot while the pickup hides, flies to goldTarget in
    /// 0.5 s, then fades out while growing to 1.3 scale. Coins are granted and the pickup count
    /// increased only after about 0.9 s of animation.
    /// </summary>
    public IEnumerator IEShowFreeCoinAnim()
    {
        CanvasGroup cg = coinImg.GetComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.DOFade(1, 0.2f);
        coinImg.position = freeCoin.position;
        freeCoin.gameObject.SetActive(false);
        freeCoin.DOLocalMove(new Vector3(-700f, freeCoin.localPosition.y, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);
        coinImg.DOMove(goldTarget.position, 0.5f);
        yield return new WaitForSeconds(0.5f);
        cg.DOFade(0, 0.2f);
        coinImg.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.2f);
        yield return new WaitForSeconds(0.2f);
        int num = getRandomEnemyCoin(1);
        PersistentSingleton<SDDataManager>.Instance.ChangeCoin(num);
        PersistentSingleton<SDGameManager>.Instance.freeCoinGetTimes++;
    }

}
