/*
 * Decides the league red dot from sources checked in order, returning at the first hit. First it
 * looks for an unclaimed achievement whose progress meets its CSV requirement. Then, only when the
 * tut_deco flag is 1 and the guide target is finished, it looks for one of the first three NPCs in
 * state 1, or for any current target that is done. Requirements come from the achievement and
 * target CSV tables, found by matching id rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class RTRedDotLeague : RTBasicRedDotController
{
	public RTCongressPanel congressPanel;


	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:League");
		hideRedDot ();
		List<GameDataEditor.GDEAchievementData> achievements = PersistentSingleton<SDDataManager>.Instance.getAchievements ();

		for (int i = 0; i < achievements.Count; i++) {
			GameDataEditor.GDEAchievementData achievementDataTmp = achievements [i];
			if (!achievementDataTmp.isRewardReceived) {
				if (getAchieveFinshed (achievementDataTmp.id)) {
					showRedDot ();
					return;
				}
			}
		}

		// The congress panel is initialised whether or not the tutorial gate below passes.
		congressPanel.initCongressPanel ();
		if (PlayerPrefs.GetInt ("tut_deco", 0) == 1 && PersistentSingleton<SDDataManager>.Instance.checkIfPlayerFinishGuideTarget ()) {
			List<GameDataEditor.GDENpcData> npcs = PersistentSingleton<SDDataManager>.Instance.getNpcs ();

			// Only indexes 0 to 2 are checked, so the NPC list must hold at least three entries.
			for (int i = 0; i < 3; i++) {
				GameDataEditor.GDENpcData curNpc = npcs [i];
				if (curNpc.state == 1) {
					showRedDot ();
					return;
				}
			}

			List<GameDataEditor.GDETargetData> targets = PersistentSingleton<SDDataManager>.Instance.getTargets ();
			for (int i = 0; i < targets.Count; i++) {
				GameDataEditor.GDETargetData targetDataTmp = targets [i];
				if (checkTargetDone(targetDataTmp.id,targetDataTmp.NPCID)) {
					showRedDot ();
					break;
				}
			}
		}
	}


	public bool getAchieveFinshed(int id){
		bool isFinish = false;

		List<Dictionary<string, string>> achievementList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("achievement");

		for (int i = 0; i < achievementList.Count; i++) {
			Dictionary<string, string> archievementData = achievementList [i];

			// Rows are scanned until the id matches. An id with no row leaves the result false.
			if (PersistentSingleton<SDDataManager>.Instance.getInteger (archievementData ["id"]) == id) {
				
				int condition_val = PersistentSingleton<SDDataManager>.Instance.getInteger(archievementData["achieveNum"]);
				string type = archievementData ["achieveType"];
				int currVal = getAchieveCurrNum(type);
				if(currVal >= condition_val){
					isFinish = true;
				}
				break;
			}
		}

		return isFinish;
	}

	public int getAchieveCurrNum(string type){
		int res = PersistentSingleton<SDDataManager> .Instance .getAchievementDataByType (type);

		return res;
	}

	public bool checkTargetDone(int id, int npcId)
	{
		
		bool isFinish = false;
		int currNum = 0;
		int maxNum = 0;
		string missionStr = string.Empty;

		List<Dictionary<string, string>> targetList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");
		for (int i = 0; i < targetList.Count; i++) {
			Dictionary<string, string> targeTmp = targetList [i];

			if (PersistentSingleton<SDDataManager>.Instance.getInteger (targeTmp ["id"]) == id) {
				
				missionStr = targeTmp["mission"];
				// Mission text is read as kind,id,count. For items of kind material or potion, the
				// current count is the owned stock of that id. Other item kinds leave it at 0, and
				// non-item targets use the NPC's progress.
				if (targeTmp ["type"] == "items") {
					string[] misArr = targeTmp ["mission"].Split (',');
					maxNum = PersistentSingleton<SDDataManager>.Instance.getInteger (misArr [2]);
					int reqType = 0;
					if (misArr [0] == "material") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getMaterialNum (PersistentSingleton<SDDataManager>.Instance.getInteger (misArr[1]));

					}
					else if (misArr [0] == "potion") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getPotionNum (PersistentSingleton<SDDataManager>.Instance.getInteger (misArr[1]));
					}
				}
				else {
					
					currNum = PersistentSingleton<SDDataManager> .Instance .getTargetProgressNum(npcId);
				}

				break;
			}
		}

		// The requirement is read again here from the mission's third field, so the id must match
		// a row, because an empty mission has no third field. Example: mission material,3,10 with
		// 12 of material 3 owned counts as done.
		maxNum = getTagetReqNum (missionStr);

		if (currNum >= maxNum) {
			isFinish = true;
		} else {
			isFinish = false;
		}

		return isFinish;
	}

	public int getTagetReqNum(string targetMission){



		string[] missionArr = targetMission.Split (',');
		int reqNum =  PersistentSingleton<SDDataManager> .Instance .getInteger (missionArr [2]);

		return reqNum;
	}

}
