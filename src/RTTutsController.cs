/*
 * Runs the home-scene tutorial as a series of stages, with progress kept in PlayerPrefs flags.
 * Start calls checkTutDialoge, which starts only the first unfinished stage among hire, start game
 * and decoration. It also hides the UI groups that stage must not show and disables the Android
 * back button. Each showDia method opens the dialog layer and passes a completion callback. In
 * most of them the callback starts a coroutine that hides the layer, waits TIME, and opens the
 * matching popout tutorial. After decoration, the reborn and ending dialogs depend on dimension
 * and max passed level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class RTTutsController : MonoBehaviour
{

    public RTHomeUIController uiController;
    public SLPopoutIntro popoutIntro;
    public SLTutsManager tutsManager;
    public SLDialogsManager dialogsManager;
    public Transform levelContent;
    public SDReactiveDoor reactiveDoor;
    public RTBasicRedDotController targetRedDot;
    public SDHomeScene homeScene;

    /// <summary>
    /// These arrays are the UI groups toggled by refreshTransformsShowState. leagueHideCg is dimmed
    /// rather than hidden.
    /// </summary>
    public Transform[] transformsHideHire;
    public Transform[] transformsHideDeco;
    public Transform[] transformsHideTarget;
    public Transform[] transformsHideAll;
    public CanvasGroup[] leagueHideCg;
    /// <summary>
    /// This is the delay, in seconds, between hiding the dialog layer and starting a popout
    /// tutorial.
    /// </summary>
    public float TIME = 0.1f;

    void Start()
    {
        checkTutDialoge();
    }

    public void refreshTransformsShowState(bool stateHire, bool stateDeco, bool stateTarget, bool showAll = false)
    {
        // 全部隐藏
        foreach (Transform transform in transformsHideAll)
        {
            // transformsHideAll is set first, and the per-stage groups are only switched on
            // afterward. An object in both arrays ends up active when its stage flag is true. A
            // false stage flag never deactivates its own group.
            transform.gameObject.SetActive(showAll);
        }
        // 如果是雇佣
        if (stateHire)
        {
            // 显示要显示的
            foreach (Transform transform in transformsHideHire)
            {
                transform.gameObject.SetActive(true);
            }
        }
        if (stateDeco)
        {
            // 显示要显示的
            foreach (Transform transform in transformsHideDeco)
            {
                transform.gameObject.SetActive(true);
            }
            // If both deco and target are true, the target block runs last, so the alpha ends at
            // 1.
            foreach (CanvasGroup cg in leagueHideCg)
            {
                cg.alpha = 0.3f;
            }
        }
        if (stateTarget)
        {
            foreach (Transform transform in transformsHideTarget)
            {
                transform.gameObject.SetActive(true);
            }
            foreach (CanvasGroup cg in leagueHideCg)
            {
                cg.alpha = 1f;
            }
        }
    }

    public void checkVersion()
    {
        // update player version
        PlayerPrefs.SetString("PlayerVersion", PersistentSingleton<SDDataManager>.Instance.getCurrVersion());
    }

    public void checkTutDialoge()
    {
        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_SKIP_INTRO)
        {
            // Only tut_reborn is marked, and the method returns, so no tutorial dialog starts. The
            // other flags are left unchanged.
            PlayerPrefs.SetInt("tut_reborn", 1);
            return;
        }
        // 新手指引对话
        // 引导玩家雇佣
        if (PlayerPrefs.GetInt("tut_hire", 0) == 0)
        {
            checkVersion();
            refreshTransformsShowState(true, false, false);
            showDiaHirePart1();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
        }
        // 引导玩家开始游戏第一关
        else if (PlayerPrefs.GetInt("tut_start_game", 0) == 0)
        {
            refreshTransformsShowState(true, false, false);
            showDiaStartGame();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
        }
        else if (PlayerPrefs.GetInt("tut_deco", 0) == 0)
        {
            refreshTransformsShowState(false, true, false);
            showDiaDecoPart1();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = false;
        }
        else
        {
            // 关卡达到100关开启重生对话
            if (
                PersistentSingleton<SDDataManager>.Instance.GetDimension() == 0
                && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 100
                && PlayerPrefs.GetInt("tut_reborn", 0) == 0
            )
            {
                showDiaRebornPart1();
            }
            if (
                PersistentSingleton<SDDataManager>.Instance.GetDimension() == 9
                && PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 500
                && PlayerPrefs.GetInt("tut_ending", 0) == 0
            )
            {
                // The ending flag is set before the dialog shows, so the dialog is not offered
                // again even if it does not finish.
                PlayerPrefs.SetInt("tut_ending", 1);
                showDiaEnding();
            }
        }
    }

    public void showDiaRebornFirstTimeEnterCongress()
    {
        uiController.ShowDialogLayer();
        // This callback only hides the layer and starts no follow-up tutorial.
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_rebornEnterCongress, "dialogs_rebornEnterCongress", null, null, (SLDialogManager dia) => {
            uiController.HideDialogLayer();
        });
    }

    public void showDiaEnding()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_9reborn_ending, "dialogs_9reborn_ending", null, null, (SLDialogManager dia) => {
            uiController.HideDialogLayer();
        });
    }

    public void showDiaHirePart1()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part1, "dialogs_hire_part1", null, null, (SLDialogManager dia) => {
            // The popout starts from the dialog completion callback, after the dialog finishes.
            StartCoroutine( IEShowTutHirePart1());
        });
    }

    public IEnumerator IEShowTutHirePart1()
    {
        uiController.HideDialogLayer();
        // The wait lets the dialog layer hide before the popout tutorial opens.
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_hire_part1);
    }

    public void showDiaHirePart2()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part2, "dialogs_hire_part2", null, null, (SLDialogManager dia) => {
            StartCoroutine(IEShowTutHirePart2());
        });
    }

    public IEnumerator IEShowTutHirePart2()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_hire_part2);
    }

    public void showDiaHirePart3()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_hire_part3, "dialogs_hire_part3", null, null, (SLDialogManager dia) => {
            StartCoroutine(IEShowTutHirePart3());
        });
    }

    public IEnumerator IEShowTutHirePart3()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_hire_part3);
    }

    public void showDiaStartGame()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_game_start, "dialogs_game_start", null, null, (SLDialogManager dia) => {
            StartCoroutine(IEShowTutStartGame());
        });
    }

    public IEnumerator IEShowTutStartGame()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        // 找到第一关转发射地方
        PlayerPrefs.SetInt("tut_start_game", 1);
        popoutIntro.StartTut(tutsManager.tut_start_game);
    }

    public void findLevel1Btn()
    {
        RTSingleLevelItem[] levelItems = levelContent.gameObject.GetComponentsInChildren<RTSingleLevelItem>();
        // This assigns child 0 of the tenth RTSingleLevelItem as the position of event 2 in
        // tut_start_game. It needs at least ten items and three events, or indexing throws.
        tutsManager.tut_start_game.events[2].positionTransform = levelItems[9].transform.GetChild(0);
    }

    public void showDiaDecoPart1()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part1, "dialogs_deco_part1", null, null, (SLDialogManager dia) => {
            StartCoroutine( IEShowTutDecoPart1());
        });
    }

    public IEnumerator IEShowTutDecoPart1()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_deco_part1);
    }

    public void showDiaDecoPart2()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part2, "dialogs_deco_part2", null, null, (SLDialogManager dia) => {
            StartCoroutine(IEShowTutDecoPart2());
        });
    }

    public IEnumerator IEShowTutDecoPart2()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_deco_part2);
    }

    public void showDiaDecoPart3()
    {
        // tut_deco is marked before the dialog plays, so a restart during this dialog skips the
        // deco stage.
        PlayerPrefs.SetInt("tut_deco", 1);
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_deco_part3, "dialogs_deco_part3", null, null, (SLDialogManager dia) => {
            uiController.HideDialogLayer();
            // Once the dialog closes, the target UI group is revealed. The new player targets are
            // added before the red dot and guide sign are rechecked, and then the target tutorial
            // starts.
            refreshTransformsShowState(false, false, true);
            addNewPlayerTagets();
            targetRedDot.CheckRedDot();
            homeScene.checkGuideActiveSignState();
            StartCoroutine(IEShowTargetTut());
        });
    }

    public IEnumerator IEShowTargetTut()
    {
        // No HideDialogLayer call is made here because the deco part 3 callback already hid the
        // layer.
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_target);
    }

    public void showDiaTarget()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_target, "dialogs_target", null, null, (SLDialogManager dia) => {
            // showAll is true, so every transformsHideAll object is reactivated. The back button
            // is re-enabled, which ends the lock set in checkTutDialoge.
            refreshTransformsShowState(false, false, false, true);
            uiController.HideDialogLayer();
            PersistentSingleton<RTAndroidBackController>.Instance.enableBackBtn = true;
        });
    }

    public void showDiaRebornPart1()
    {
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_pass100_part1, "dialogs_pass100_part1", null, null, (SLDialogManager dia) => {
            // The door is activated and refreshed before the reborn tutorial opens.
            reactiveDoor.isDoorActive = true;
            reactiveDoor.refreshDoorState();
            StartCoroutine(IEShowTutReborn());
        });
    }

    public IEnumerator IEShowTutReborn()
    {
        uiController.HideDialogLayer();
        yield return new WaitForSeconds(TIME);
        popoutIntro.StartTut(tutsManager.tut_reborn);
    }

    public void showDiaRebornPart2()
    {
        // tut_reborn is marked only here, at the start of part 2, so the part 1 dialog repeats on
        // every Start until part 2 begins.
        PlayerPrefs.SetInt("tut_reborn", 1);
        uiController.ShowDialogLayer();
        uiController.dialogLayer.ShowDialogs(dialogsManager.dialogs_pass100_part2, "dialogs_pass100_part2", null, null, (SLDialogManager dia) => {
            uiController.HideDialogLayer();
        });
    }

    public void addNewPlayerTagets()
    {
        // Five npc and target pairs are added in fixed order, npc ids 3 to 7 with target ids 11001
        // to 11005.
        addTarget(3, 11001);
        addTarget(4, 11002);
        addTarget(5, 11003);
        addTarget(6, 11004);
        addTarget(7, 11005);
    }

    public void addTarget(int npcId, int targetId)
    {
        // The target CSV is read on every call, so addNewPlayerTagets reads it five times.
        var fieldCSVs = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        for (int j = 0; j < fieldCSVs.Count; j++)
        {
            var itemDic = fieldCSVs[j];
            // Only the first row whose id equals targetId is used. If no row matches, nothing is
            // added.
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(itemDic["id"]) == targetId)
            {
                var type = itemDic["type"];
                var misssion = itemDic["mission"];
                // The mission field must have at least two comma-separated parts. The first is
                // passed as text and the second is parsed with getInteger.
                var split = misssion.Split(',');
                PersistentSingleton<SDDataManager>.Instance.addToTargetList(targetId, split[0], PersistentSingleton<SDDataManager>.Instance.getInteger(split[1]), type, npcId);
                break;
            }
        }
    }
}
