/*
 * Runs the congress screen's three NPC slots. showNPCs first lets checkMainMission hand the next
 * main mission to NPC 0. Then, if missionRefreshDuration seconds have passed since the saved
 * refresh time, every Idle slot gets a random target from getTargetsData. Finally, updateNpcs
 * pushes each NPC's data into its RTCongressNPC view. The refresh time and main-mission progress
 * are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class RTCongressPanel : MonoBehaviour {
    public RTCongressNPC[] congressNPCs;
    public Transform targetPanel;
    public RTBasicRedDotController redDotController;
    public RTBasicRedDotController targetRedDotController;
    public RTTutsController tutsController;
    /// <summary>
    /// Only the first three entries of the NPC list and of congressNPCs are touched; both must hold
    /// at least this many.
    /// </summary>
    private int NPC_INUSE_COUNT = 3;
	void Start () {
	}

    public void initCongressPanel() {
        showNPCs();
    }

    public void checkFirstTimeReborn() {
        if (PersistentSingleton<SDDataManager>.Instance.GetDimension() == 1 && PlayerPrefs.GetInt("tut_reborn_enter_congress", 0) == 0) {
            PlayerPrefs.SetInt("tut_reborn_enter_congress", 1);
            showDia();

        }
    }

    public void showDia() {
        tutsController.showDiaRebornFirstTimeEnterCongress();
    }

    /// <summary>
    /// Timestamps are stored as yyyyMMddHHmmss, and a missing refresh time defaults to a value far
    /// in the past, so the first visit normally refreshes. checkMainMission runs before refreshNpcs
    /// so that a main target placed on NPC 0 is already set when refreshNpcs fills only the Idle
    /// slots.
    /// </summary>
    public void showNPCs() {
        string todayString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        string lastRefreshString  = PlayerPrefs.GetString("missionRefreshTime", "19700101000000");
        System.DateTime lastRefreshTime = System.DateTime.ParseExact(lastRefreshString, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
        System.DateTime myCurrTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        checkMainMission();
        if (myCurrTime.Subtract(lastRefreshTime).TotalSeconds >= SDConstants.missionRefreshDuration) {
            refreshNpcs();
            PlayerPrefs.SetString("missionRefreshTime", todayString);
        }
        updateNpcs();
    }

    /// <summary>
    /// Applies only in dimension 0. Main missions are the ids from firstTargetId up to
    /// firstTargetId + mainMissionNum - 1, offered in order: with firstTargetId 100 and
    /// mainMissionNum 5, progress 103 offers target 103 and progress 105 offers none. NPC 0
    /// receives it only while Idle, so an offered or running mission is never replaced.
    /// </summary>
    public void checkMainMission() {
        int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        if (dimension == 0) {
            int targetProgress = PlayerPrefs.GetInt("mainMissionProgress", SDConstants.firstTargetId); 
            Debug.Log("mainMissionProgress:"+PlayerPrefs.GetInt("mainMissionProgress", SDConstants.firstTargetId));
            if (targetProgress < SDConstants.firstTargetId + SDConstants.mainMissionNum) {
                List<GameDataEditor.GDENpcData> npcList = PersistentSingleton<SDDataManager>.Instance.getNpcs();
                GameDataEditor.GDENpcData npc = npcList[0];
                if (npc.state == (int)SDConstants.NPCState.Idle) {
                    int currTargetId = targetProgress;
                    PersistentSingleton<SDDataManager>.Instance.setNpcState(0, SDConstants.NPCState.MissionCanDispatch);
                    PersistentSingleton<SDDataManager>.Instance.setNpcTargetId(0, currTargetId);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes whatever the elapsed time, and restarts the refresh interval from now.
    /// </summary>
    public void refreshBtnTapped() {
        //do refresh stuff
        string todayString = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        refreshNpcs();
        PlayerPrefs.SetString("missionRefreshTime", todayString);
        updateNpcs();
    }

    public void refreshNpcs() {
        List<GameDataEditor.GDENpcData> npcList = PersistentSingleton<SDDataManager>.Instance.getNpcs();
        List<Dictionary<string, string>> tempList = getTargetsData();
        for (int i = 0; i < NPC_INUSE_COUNT; i++) {
            GameDataEditor.GDENpcData npc = npcList[i];
            if (npc.state == (int)SDConstants.NPCState.Idle) {
                // The seed comes from the current time to the second, scaled by 10 and offset by
                // the slot index, so slots refreshed in the same second draw different sequences.
                int seed = PersistentSingleton<SDDataManager>.Instance.getInteger(System.DateTime.Now.ToString("MMddHHmmss"));
                UnityEngine.Random.InitState(seed*10 + i);
                int currTargetId = PersistentSingleton<SDDataManager>.Instance.getInteger(tempList[Random.Range(0, tempList.Count)]["id"]);
                PersistentSingleton<SDDataManager>.Instance.setNpcState(i, SDConstants.NPCState.MissionCanDispatch);
                PersistentSingleton<SDDataManager>.Instance.setNpcTargetId(i, currTargetId);
            }

        }
    }

    /// <summary>
    /// Main-mission ids are skipped. A row qualifies when the castle level and the highest passed
    /// stage, capped at 500, both fall within its inclusive min/max columns. A non-repeating row
    /// drops out once its noRepeatMissionShowed flag is set.
    /// </summary>
    public List<Dictionary<string, string>> getTargetsData() {
        List<Dictionary<string, string>> tempList = new List<Dictionary<string, string>>();
        List<Dictionary<string, string>> targets = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
        int castleLv = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel();
        int stageLv = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        if (stageLv > 500) {
            stageLv = 500;
        }
        foreach (Dictionary<string, string> target in targets) {
            if (getInteger(target["id"]) >= SDConstants.firstTargetId + SDConstants.mainMissionNum) {
                if (getInteger(target["castleLevelMin"]) <= castleLv
                    && getInteger(target["castleLevelMax"]) >= castleLv
                    && getInteger(target["requireMinCondition"]) <= stageLv 
                    && getInteger(target["requireMaxCondition"]) >= stageLv) {
                    if (getInteger(target["repeatAppear"]) == 0) {
                        if (PlayerPrefs.GetInt("noRepeatMissionShowed" + target["id"], 0) == 0) {
                            tempList.Add(target);
                        }
                    } else {
                        tempList.Add(target);
                    }
                }
            }
        }
        // With no candidate, one row is picked at random from index trainMissionNum +
        // mainMissionNum to the last row, ignoring every filter; Random.Range excludes its upper
        // bound.
        if (tempList.Count == 0) {
            tempList.Add(targets[Random.Range(SDConstants.trainMissionNum + SDConstants.mainMissionNum, targets.Count)]);
        }
        return tempList;
    }

    /// <summary>
    /// For a dispatched items target of material or potion kind, this compares inventory with the
    /// required count and sets npc.state directly, without calling setNpcState. Each slot is then
    /// bound to its npc and redrawn.
    /// </summary>
    public void updateNpcs() {
        List<GameDataEditor.GDENpcData> npcList = PersistentSingleton<SDDataManager>.Instance.getNpcs();
        for (int i = 0; i < NPC_INUSE_COUNT; i++) {
            GameDataEditor.GDENpcData npc = npcList[i];
            if (npc.state == (int)SDConstants.NPCState.MissionDispatched) {
                List<Dictionary<string, string>> targets = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("target");
                for (int j = 0; j < targets.Count; j++) {
                    Dictionary<string, string> target = targets[j];
                    if (PersistentSingleton<SDDataManager>.Instance.getInteger(target["id"]) == npc.targetId) {
                        if (target["type"] == "items") {
                            string[] missions = target["mission"].Split(',');
                            int reqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(missions[2]);
                            int currNum = 0;
                            if (missions[0] == "material") {
                                currNum = PersistentSingleton<SDDataManager>.Instance.getMaterialNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]));
                            } else if (missions[0] == "potion") {
                                currNum = PersistentSingleton<SDDataManager>.Instance.getPotionNum(PersistentSingleton<SDDataManager>.Instance.getInteger(missions[1]));
                            }
                            if (currNum >= reqNum) {
                                npc.state = (int)SDConstants.NPCState.MissionDone;
                            } else {
                                npc.state = (int)SDConstants.NPCState.MissionDispatched;
                            }
                        }
                        break;
                    }
                }
            }
            RTCongressNPC congressNPC = congressNPCs[i];
            congressNPC.npc = npc;
            congressNPC.initNPCState();
        }
    }

    //Events
    public void targetBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(targetPanel.transform);
        RTTargetPanel targetPanel2 = targetPanel.GetComponent<RTTargetPanel>();
        targetPanel2.initTargetPanel();
    }

    /// <summary>
    /// The target red dot is checked again after the panel fades out.
    /// </summary>
    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
        targetRedDotController.CheckRedDot();
    }

    /// <summary>
    /// Returns 0 for null, empty or non-numeric text, so a blank CSV cell compares as 0.
    /// </summary>
    public int getInteger (string s) {
        int result = 0;
        int num;
        if (s != null && s != string.Empty && int.TryParse(s, out num)) {
            result = int.Parse(s);
        }
        return result;
    }
}
