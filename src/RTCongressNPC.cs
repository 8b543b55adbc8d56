/*
 * Drives one NPC slot of the congress screen through its mission cycle. checkNPCState finds the
 * NPC's row in the "target" CSV by npc.targetId, caches rewards and localized texts, measures
 * progress and moves the stored state between MissionDispatched and MissionDone. initNPCState runs
 * that check, then shows a red dot for an offered mission or a green dot for a finished one.
 * Tapping plays a dialog; on confirmation it either dispatches the mission and registers it
 * through addTarget, or pays rewards, consumes required items, advances main-mission progress and
 * asks RTCongressPanel to refresh all slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class RTCongressNPC : MonoBehaviour {

    public int npcId;

    public Image npcImg;
    public Image reddotImg;
    public Image greendotImg;
    public Button npcBtn;

    public RTHomeUIController uiController;
    public SLDialogsManager dialogsManager;

    /// <summary>
    /// Assigned by RTCongressPanel.updateNpcs before initNPCState runs; its state and targetId
    /// decide everything this class shows.
    /// </summary>
    public GameDataEditor.GDENpcData npc;
    /// <summary>
    /// Set true only when initNPCState sees MissionDone; npcBtnTapped uses it to choose the
    /// completion dialog over the offer dialog.
    /// </summary>
    public bool isMissionDone;
    public int targetBonusGoldNum;
    public int targetBonusGemNum;
    public string targetType;
    /// <summary>
    /// Raw mission column read as kind,id,count: "material,3,10" asks for 10 of material 3.
    /// </summary>
    public string targetMission;
    public string targetDes;
    public string targetDialog;
    public string targetDialogComplete;

    public RTCongressPanel congressPanel;

    public bool canBeCancel;
    public bool isMainMission;


	void Start () {
		
	}

    /// <summary>
    /// checkNPCState runs first so progress is re-evaluated before a dot is chosen. Idle and
    /// MissionDispatched hide both dots and disable the button, so only an offered or finished
    /// mission can be tapped. Each dot's tween restarts whenever that dot is shown.
    /// </summary>
    public void initNPCState() {
        checkNPCState();
        isMissionDone = false;
        if (npc.state == (int)SDConstants.NPCState.Idle || npc.state == (int)SDConstants.NPCState.MissionDispatched) {
            reddotImg.gameObject.SetActive(false);
            greendotImg.gameObject.SetActive(false);
            npcBtn.enabled = false;
        } else if (npc.state == (int)SDConstants.NPCState.MissionCanDispatch) {
            reddotImg.gameObject.SetActive(true);
            DOTweenAnimation doTweenAnimation = reddotImg.transform.GetComponent<DOTweenAnimation>();
            if (doTweenAnimation != null) {
                doTweenAnimation.DORestart(false);
            }
            greendotImg.gameObject.SetActive(false);
            npcBtn.enabled = true;

        } else if (npc.state == (int)SDConstants.NPCState.MissionDone) {
            reddotImg.gameObject.SetActive(false);
            greendotImg.gameObject.SetActive(true);
            DOTweenAnimation doTweenAnimation = greendotImg.transform.GetComponent<DOTweenAnimation>();
            if (doTweenAnimation != null) {
                doTweenAnimation.DORestart(false);
            }
            npcBtn.enabled = true;
            isMissionDone = true;
        }
    }

    /// <summary>
    /// Only the first row whose id matches npc.targetId is used. targetMission is assigned before
    /// getTagetReqId and getTagetReqNum run, since both split that field. The description and both
    /// dialogs get {0} replaced by the requirement name and {1} by the required count, so "Bring
    /// {1} {0}" with material Herb and count 10 becomes "Bring 10 Herb".
    /// </summary>
    public void checkNPCState() {
        int currNum = 0;
        int reqNum = 0;
        List<Dictionary<string, string>> targets = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        for (int i = 0; i < targets.Count; i++) {
            Dictionary<string, string> target = targets[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(target["id"]) == npc.targetId) {
                targetBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(target["rewardGold"]);
                targetBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(target["rewardDiamond"]);
                targetType = target["type"];
                targetMission = target["mission"];
                string[] missions = target["mission"].Split(',');
                targetDes = SDGameManager.T(target["description"]);
                int tarReqId = getTagetReqId();
                int tarReqNum = getTagetReqNum();
                string tarReqType = getTagetReqName(tarReqId, missions[0]);
                targetDes = targetDes.Replace("{0}", tarReqType);
                targetDes = targetDes.Replace("{1}", tarReqNum.ToString());
                targetDialog = SDGameManager.T(target["dialog"]);
                targetDialog = targetDialog.Replace("{0}", tarReqType);
                targetDialog = targetDialog.Replace("{1}", tarReqNum.ToString());
                targetDialogComplete = SDGameManager.T(target["dialog_complete"]);
                targetDialogComplete = targetDialogComplete.Replace("{0}", tarReqType);
                targetDialogComplete = targetDialogComplete.Replace("{1}", tarReqNum.ToString());
                canBeCancel = PersistentSingleton<SDDataManager>.Instance.getInteger(target["canBeCancel"]) == 1 ? true : false;
                isMainMission = PersistentSingleton<SDDataManager>.Instance.getInteger(target["isMainMission"]) == 1 ? true : false;
                // Items targets measure progress from inventory counts or from levels, chosen by
                // mission kind; every other type reads the progress recorded for this npcId.
                if (target["type"] == "items") {
                    reqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(missions[2]);
                    if (missions[0] == "material") {
                        currNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]));
                    } else if (missions[0] == "potion") {
                        currNum = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]));
                    } else if (missions[0] == "castleLv") {
                        currNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
                    } else if (missions[0] == "passLv") {
                        currNum = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
                    } else if (missions[0] == "upgradeWood") {
                        currNum = PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
                    } 
                } else {
                    currNum  = PersistentSingleton<SDDataManager>.Instance.getTargetProgressNum(npcId);
                }
                break;
            }
        }
        //check if finished
        if (npc.state == (int)SDConstants.NPCState.MissionDispatched || npc.state == (int)SDConstants.NPCState.MissionDone) {
            reqNum = getTagetReqNum();
            if (currNum >= reqNum) {
                PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.MissionDone);
            } else if (PersistentSingleton<SDDataManager>.Instance.getNpcState(npcId) == SDConstants.NPCState.MissionDone) {
                PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.MissionDispatched);
            }
        }
    }

    public int getTagetReqId() {
        string[] missions = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]);
    }

    /// <summary>
    /// Builds the text put in place of {0}. A kind containing hire drops its first four characters
    /// and translates the rest, so hireX translates X. Forge kinds and killBoss show the id itself,
    /// and any other kind gives an empty string.
    /// </summary>
    public string getTagetReqName(int id, string type) {
        string target = string.Empty;
        if (type == "potion") {
            target = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(id);
        } else if (type == "material") {
            target = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(id);
        } else if (type.Contains("hire")) {
            target = SDGameManager.T(type.Substring(4, type.Length - 4));
        } else if (type.Contains("forge")) {
            target = "" + id;
        } else if (type == "killBoss") {
            target = "" + id;
        }
        return target;
    }

    public int getTagetReqNum() {
        string[] missions = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missions[2]);
    }

    /// <summary>
    /// Until the guide target is finished, only a message appears and no dialog opens.
    /// </summary>
    public void npcBtnTapped() {
        if (PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget() == false) {
            string content = SDGameManager.T("FINISH_INTRO_TARGET_FIRST");
            SLPopoutController.CreatePopoutMessage(content, 901, null);
        } else {
            if (isMissionDone == false) {
                showDialog();
            } else {
                showDialogComplete();
            }
        }
    }

    /// <summary>
    /// The accept popup appears only after the dialog sequence reports its end through the
    /// callback. On confirm the state is written both to the data manager and to npc itself, so the
    /// following initNPCState sees MissionDispatched. Cancel only closes the dialog layer and
    /// leaves the mission on offer.
    /// </summary>
    public void showDialog() {
        uiController.ShowDialogLayer();
        List<SLSceneDialog_Dialog> dias = dialogsManager.createADialog(targetDialog, false);
        uiController.dialogLayer.ShowDialogs(dias, "dialogs", null, null, (dia) =>
        {
            string content = SDGameManager.T("AcceptQuest")+targetDes+"?";
            SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                    (c, d) =>
                    {
                        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                            uiController.HideDialogLayer();
                            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.MissionDispatched);
                            npc.state = (int)SDConstants.NPCState.MissionDispatched;
                            addTarget();
                            initNPCState();
                        } else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
                            uiController.HideDialogLayer();
                        }
                    }, "con");
        });
    }

    /// <summary>
    /// On confirm, rewards are paid, the state is reset to Idle and the target is removed before
    /// the panel refresh, since checkMainMission gives the next main target to NPC 0 only while it
    /// is Idle. A main mission raises the stored progress by one, starting from firstTargetId when
    /// nothing was saved.
    /// </summary>
    public void showDialogComplete() {
        uiController.ShowDialogLayer();
        List<SLSceneDialog_Dialog> dias = dialogsManager.createADialog(targetDialogComplete, false);
        uiController.dialogLayer.ShowDialogs(dias, "dialogs_complete", null, null, (dia) =>
        {
            string content = SDGameManager.T("CompleteQuest")+targetDes+"?";
            // The reward line lists the gem amount first, then gold.
            content += SDGameManager.T("GotRewards") + ":②" + targetBonusGemNum + "①" + targetBonusGoldNum; 
            SLPopoutController.CreatePopoutAlert(string.Empty, content, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
                    (c, d) =>
                    {
                        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm) {
                            PersistentSingleton<SDDataManager>.Instance.ChangeCoin(targetBonusGoldNum);
                            PersistentSingleton<SDDataManager>.Instance.ChangeGem(targetBonusGemNum);
                            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.Idle);
                            PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(npcId);
                            uiController.HideDialogLayer();
                            PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget", 1);
                            checkIfConsumeItem();
                            if (isMainMission) {
                                int targetProgress = PlayerPrefs.GetInt("mainMissionProgress", SDConstants.firstTargetId);
                                targetProgress++;
                                PlayerPrefs.SetInt("mainMissionProgress", targetProgress);
                                Debug.Log("mainMissionProgress:"+PlayerPrefs.GetInt("mainMissionProgress", SDConstants.firstTargetId));
                            }
                            congressPanel.checkMainMission();
                            congressPanel.updateNpcs();
                        } else if (d == SLPopoutController.PopoutWindowAlertActionType.OnCancel) {
                            uiController.HideDialogLayer();
                        }
                    }, "con");
        });
    }

    /// <summary>
    /// Only material and potion kinds of an items target remove anything, taking the required count
    /// from missions[2]; level kinds such as castleLv consume nothing.
    /// </summary>
    public void checkIfConsumeItem() {
        if (targetType == "items") {
            string[] missions = targetMission.Split(',');
            if (missions[0] == "material") {
                PersistentSingleton<SDDataManager>.Instance.consumeMaterial(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]), PersistentSingleton<SDDataManager>.Instance.getInteger(missions[2]));
            } else if (missions[0] == "potion") {
                PersistentSingleton<SDDataManager>.Instance.consumePotion(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]), PersistentSingleton<SDDataManager>.Instance.getInteger(missions[2]));
            } 
        }
    }

    /// <summary>
    /// Re-reads the target table and registers the accepted mission with its target id, kind, item
    /// id, type and owning npcId. Only the first matching row is registered.
    /// </summary>
    public void addTarget() {
        List<Dictionary<string, string>> targets = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        for (int i = 0; i < targets.Count; i++) {
            Dictionary<string, string> target = targets[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(target["id"]) == npc.targetId) {
                string targetType = target["type"];
                string mission = target["mission"];
                string[] missions = mission.Split(',');

                PersistentSingleton<SDDataManager>.Instance.addToTargetList(npc.targetId, missions[0], PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]), targetType, npcId);

                break;
            }
        }
    }
}
