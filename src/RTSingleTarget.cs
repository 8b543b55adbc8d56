/*
 * Controls one quest row. initTarget finds the row with this id in the target CSV and reads
 * rewards, flags and a comma-separated mission of kind, id and required count. It then measures
 * current progress and writes the matching NPC state to SDDataManager. The state button claims
 * rewards, abandons, or refuses. Each confirm callback updates coins, gems, NPC state and the
 * target list, hides the row and refreshes the parent RTTargetPanel.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;

/* Summary
 * This script is attached to RT_SingleTarget.prefab(which is a child of 
 * defaultInfoItemContent inside RTTargetPanel).The script act as the main controller for this universal class defines a single target attribute
 * 
 * 
 * 
 */
public class RTSingleTarget : MonoBehaviour
{
    public Text targetContent;
    public Text targetProgress;
    public Text targetGoldNum;
    public Text targetGemNum;
    public Text targetState;
    /// <summary>
    /// Matched against the CSV id column. Ids above 12000 also hide the guide tag.
    /// </summary>
    public int id;
    /// <summary>
    /// Key for NPC state, generic progress and removal from the target list.
    /// </summary>
    public int npcId;
    public int targetId;
    public int targetCurrentNum = 0;
    public int targetReqNum = 0;
    public int targetBonusGoldNum = 0;
    public int targetBonusGemNum = 0;
    public SDConstants.NPCState targetCurrState;
    public bool canBeCancel = false;
    public bool isMainMission = false;
    public string targetName;
    public string targetType;
    public string targetMission;
    public string targetDes;
    public string targetDialog;
    public string targetDialogComplete;
    /// <summary>
    /// Set in Start. The confirm callbacks call it, so the row must have started before a button
    /// tap.
    /// </summary>
    protected RTTargetPanel targetPanel;
    public bool isMissionDone = false;
    public Transform guideTag;

    public Image targetStateBtnImg;
    /// <summary>
    /// Index 0 for a quest in progress, 1 for a finished one.
    /// </summary>
    public Sprite[] btnBgSps;
    void Start()
    {
        targetPanel = GetComponentInParent<RTTargetPanel>();

    }

    public void initTarget()
    {
        //init a target
        isMissionDone = false;


        // Each CSV row arrives as a column-name dictionary. The loop stops at the first matching
        // id; with no match the fields keep their earlier values.
        List<Dictionary<string, string>> targetDataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        for (int i = 0; i < targetDataList.Count; i++)
        {
            Dictionary<string, string> currTargetItem = targetDataList[i];
            if (PersistentSingleton<SDDataManager>.Instance.getInteger(currTargetItem["id"]) == this.id)
            {
                targetBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(currTargetItem["rewardGold"]);
                targetBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(currTargetItem["rewardDiamond"]);
                canBeCancel = PersistentSingleton<SDDataManager>.Instance.getInteger(currTargetItem["canBeCancel"]) == 1 ? true : false;
                isMainMission = PersistentSingleton<SDDataManager>.Instance.getInteger(currTargetItem["isMainMission"]) == 1 ? true : false;
                targetName = currTargetItem["name"];
                targetType = currTargetItem["type"];
                targetMission = currTargetItem["mission"];
                // Example mission "material,3,10" means kind material, item id 3, 10 needed. Later
                // helpers read indexes 1 and 2, so both must be present.
                string[] missionArray = currTargetItem["mission"].Split(',');
                targetDes = SDGameManager.T(currTargetItem["description"]);
                // This local id is the mission's item id and shadows the row id field.
                int id = getTagetReqId();
                int num = getTagetReqNum();
                string reqName = getTagetReqName(id, missionArray[0]);
                // {0} becomes the requirement name and {1} the required count.
                targetDes = targetDes.Replace("{0}", reqName);
                targetDes = targetDes.Replace("{1}", num.ToString());
                targetDialog = currTargetItem["dialog"];
                targetDialogComplete = currTargetItem["dialog_complete"];
                // Item-type targets measure progress from inventory or saved counters. Every other
                // type uses the saved per-NPC progress.
                if (currTargetItem["type"] == "items")
                {
                    targetReqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]);
                    //the amount of materials or potions you have
                    int currItemAmount = 0;
                    if (missionArray[0] == "material")
                    {
                        targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]));

                    }
                    else if (missionArray[0] == "potion")
                    {
                        targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]));
                    }
                    else if (missionArray[0] == "castleLv")
                    {
                        targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
                    }
                    else if (missionArray[0] == "passLv")
                    {
                        targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
                    }
                    else if (missionArray[0] == "upgradeWood")
                    {
                        targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getWoodMineLv();
                    }
                    else if (missionArray[0] == "unlockJobs")
                    {
                        // These flags default to 0 when never saved, so the target reads as not
                        // started.
                        targetCurrentNum =PlayerPrefs.GetInt("JobsLockState",0);
                    }
                    else if (missionArray[0] == "unlockForge")
                    {
                        targetCurrentNum =PlayerPrefs.GetInt("ForgeLockState",0);
                    }
                    else if (missionArray[0] == "exchangeMaterial")
                    {
                        targetCurrentNum =PlayerPrefs.GetInt("ExchangeMaterialState",0);
                    }
                }
                else
                {
                    //normal progress
                    targetCurrentNum = PersistentSingleton<SDDataManager>.Instance.getTargetProgressNum(npcId);
                }
                break;
            }
        }
        // Reset from the mission string whatever the branch above set.
        targetReqNum = getTagetReqNum();
        // Reaching the count exactly counts as done.
        if (targetCurrentNum >= targetReqNum)
        {
            isMissionDone = true;
        }
        else
        {
            isMissionDone = false;
        }
        targetContent.text = targetDes;
        // Shown progress is capped at the requirement, so 12 of 10 shows 10/10.
        targetProgress.text = SDGameManager.T("Completeness") + ((targetCurrentNum > targetReqNum) ? targetReqNum : targetCurrentNum) + "/" + targetReqNum;
        targetGoldNum.text = "" + BigNumber.getBigNumber(targetBonusGoldNum);
        targetGemNum.text = "" + targetBonusGemNum;
        if (isMissionDone)
        {
            targetState.text = SDGameManager.T("GotRewards");
            //change the state of this NPC and this target
            targetCurrState = SDConstants.NPCState.MissionDone;
            // The saved NPC state is rewritten on every init to match the computed progress.
            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.MissionDone);
            targetStateBtnImg.sprite = btnBgSps[1];
        }
        else
        {
            targetCurrState = SDConstants.NPCState.MissionDispatched;
            targetState.text = SDGameManager.T("CurrentQuests");
            PersistentSingleton<SDDataManager>.Instance.setNpcState(npcId, SDConstants.NPCState.MissionDispatched);
            targetStateBtnImg.sprite = btnBgSps[0];
        }
        //Check if the target can be cancel or if this target is main mission
        if(canBeCancel||isMainMission||id>12000){
            guideTag.gameObject.SetActive(false);
        }else{
            guideTag.gameObject.SetActive(true);
        }
    }
    
    public int getTagetReqId(){
        string[] missionArray = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]);
    }

    /// <summary>
    /// Maps the mission kind to a display name. A hire kind drops its first four characters and
    /// translates the rest. forge and killBoss show the id, and any other kind yields an empty
    /// string.
    /// </summary>
    public string getTagetReqName(int id, string type)
    {
        string targetName = string.Empty;
        if (type == "potion")
        {
            targetName = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(id);
        }
        else if (type == "material")
        {
            targetName = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(id);
        }
        else if (type.Contains("hire"))
        {
            targetName = SDGameManager.T(type.Substring(4));
        }
        else if (type.Contains("forge"))
        {
            targetName = id+string.Empty;
        }
        else if (type == "killBoss")
        {
            targetName = id + string.Empty;
        }
        return targetName;
    }

    public int getTagetReqNum(){
        string[] missionArray = targetMission.Split(',');
        return PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]);
    }

    //Cost items
    public void checkIfConsumeItem(){
        // Only item-type targets of kind material or potion give up the required amount. Counter
        // kinds such as castleLv are checked but not consumed.
        if(targetType=="items"){
            string[] missionArray = targetMission.Split(',');
            if (missionArray[0] == "material")
            {
                PersistentSingleton<SDDataManager>.Instance.consumeMaterial(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]));
                    
            }
            else if (missionArray[0] == "potion")
            {
                PersistentSingleton<SDDataManager>.Instance.consumePotion(PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[1]),PersistentSingleton<SDDataManager>.Instance.getInteger(missionArray[2]));
            }
        }
    }
    public void TargetStateBtnTapped()
    {
        // Finished quests claim, cancellable ones can be abandoned, and the rest only show a
        // message.
        if (targetCurrState == SDConstants.NPCState.MissionDone)
        {
            string msg2 = SDGameManager.T("CompleteQuest")+targetDes;
            SLPopoutController.CreatePopoutAlert("", msg2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
            {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    // Rewards are credited before the NPC is reset and the target removed from the
                    // list.
                    PersistentSingleton<SDDataManager>.Instance.ChangeCoin(this.targetBonusGoldNum);
                    PersistentSingleton<SDDataManager>.Instance.ChangeGem(this.targetBonusGemNum);
                    PersistentSingleton<SDDataManager>.Instance.setNpcState(this.npcId, SDConstants.NPCState.Idle);
                    PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(this.npcId);
                    this.gameObject.SetActive(false);
                    // Items are taken only after the claim is confirmed, using the amount from the
                    // mission string.
                    checkIfConsumeItem();
                    //Add Achievement
                    PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget", 1);
                    targetPanel.initTargetPanel();
                    
                    if(isMainMission){
                        // The saved main mission counter starts at 12001 and rises by one only
                        // when SDDataManager reports the guide target finished.
                        if (PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget())
                        {
                            //show the next target
                            int mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress", 12001);
                            mainMissionProgress += 1;
                            PlayerPrefs.SetInt("mainMissionProgress", mainMissionProgress);
                            Debug.Log("mainMissionProgress:" + PlayerPrefs.GetInt("mainMissionProgress", 12001));
                        }
                    }
                }
            }, "con");
        }
        else if(canBeCancel)
        {
            string msg2 = SDGameManager.T("AbandonQuest")+targetDes;
            SLPopoutController.CreatePopoutAlert("", msg2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
            {
                if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    PersistentSingleton<SDDataManager>.Instance.setNpcState(this.npcId, SDConstants.NPCState.Idle);
                    PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(this.npcId);
                    // An abandoned quest gives no reward and consumes no items.
                    this.gameObject.SetActive(false);

                    //init target number
                    targetPanel.refreshTargetNum();
                }
            }, "con");
        }else{
           
            string msg2 = SDGameManager.T("QUEST_CANNOT_CANCEL");
            SLPopoutController.CreatePopoutMessage(msg2, 901, null);
        }
    }

    /// <summary>
    /// Completes the quest without consuming items and advances the main mission counter without
    /// the guide check. Removal and the NPC reset happen after the panel reinit here.
    /// </summary>
    public void DEBUG_FinishTargetBtnTapped()
    {
        string msg2 = SDGameManager.T("CompleteQuest")+targetDes;
        SLPopoutController.CreatePopoutAlert("", msg2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType d) =>
        {
            if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                PersistentSingleton<SDDataManager>.Instance.ChangeCoin(this.targetBonusGoldNum);
                PersistentSingleton<SDDataManager>.Instance.ChangeGem(this.targetBonusGemNum);
                this.gameObject.SetActive(false);
                //Add Achievement
                PersistentSingleton<SDDataManager>.Instance.addAchievementDataByType("finishTarget", 1);
                targetPanel.initTargetPanel();

                if (isMainMission)
                {
                    //show the next target
                    int mainMissionProgress = PlayerPrefs.GetInt("mainMissionProgress", 12001);
                    // Same counter and default as in TargetStateBtnTapped, but raised
                    // unconditionally for any main mission.
                    mainMissionProgress += 1;
                    PlayerPrefs.SetInt("mainMissionProgress", mainMissionProgress);
                    Debug.Log("mainMissionProgress:"+PlayerPrefs.GetInt("mainMissionProgress", 12001));
                }
                PersistentSingleton<SDDataManager>.Instance.removeTargetFromTargetList(this.npcId);
                PersistentSingleton<SDDataManager>.Instance.setNpcState(this.npcId, SDConstants.NPCState.Idle);
            }
        }, "con");
    }

}
