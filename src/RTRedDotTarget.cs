/*
 * Drives the target badge. It stays hidden when there are no targets. Otherwise it shows the
 * target count on sprite 1 with the first target's description, then switches to sprite 0 with no
 * count when any target is done. Descriptions and requirements come from the target CSV, whose
 * mission text is read as kind,id,count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class RTRedDotTarget : RTBasicRedDotController
{
	public Text targetNumText;
	public Text firstTargetNameText;
	public Image redotImg;
	public Sprite[] redDotSprites;

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:Target");
		hideRedDot ();
		List<GameDataEditor.GDETargetData> targets = PersistentSingleton<SDDataManager>.Instance.getTargets ();

		if (targets.Count == 0) {
			hideRedDot ();
		} else {
			redotImg.sprite = redDotSprites [1];
			showRedDot ();
			targetNumText.text = targets.Count + string.Empty;

			List<Dictionary<string, string>> targetList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("target");
			for (int i = 0; i < targetList.Count; i++) {
				Dictionary<string, string> targeTmp = targetList [i];
				// Only the row of the first target in the list fills the description text.
				if (PersistentSingleton<SDDataManager> .Instance .getInteger (targeTmp ["id"]) == targets[0].id) {
					
					string description = SDGameManager.T(targeTmp["description"]);
					string missionStr = targeTmp["mission"];

					string[] missionArr = targeTmp ["mission"].Split (',');

					int reqId = getTagetReqId (missionStr);
					int reqNum = getTagetReqNum (missionStr);
					string name = getTagetReqName (reqId, missionArr [0]);
					// The translated description has {0} replaced by the required item's name and
					// {1} by the required count, so a count of 5 replaces {1} with 5.
					description = description.Replace ("{0}", name);
					description = description.Replace ("{1}", reqNum.ToString ());

					firstTargetNameText.text = description;

					break;
				}
			}


			// One done target is enough to switch the sprite, so the count text is cleared even
			// when other targets remain.
			for (int i = 0; i < targets.Count; i++) {
				GameDataEditor.GDETargetData targetDataTmp = targets [i];
				if (checkTargetDone(targetDataTmp.id,targetDataTmp.NPCID)) {
					redotImg.sprite = redDotSprites [0];
					targetNumText.text = string.Empty;
					break;
				}
			}
		}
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

			if (PersistentSingleton<SDDataManager> .Instance .getInteger (targeTmp ["id"]) == id) {

				missionStr = targeTmp["mission"];
				// This check covers more item kinds than the league check: castle, pass and wood
				// levels from the data manager, and unlock or exchange states from PlayerPrefs
				// flags that default to 0. Unlisted kinds leave the current count at 0.
				if (targeTmp ["type"] == "items") {
					string[] misArr = targeTmp ["mission"].Split (',');
					maxNum = PersistentSingleton<SDDataManager> .Instance .getInteger (misArr [2]);
					if (misArr [0] == "material") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getMaterialNum (PersistentSingleton<SDDataManager>.Instance.getInteger (misArr[1]));
					
					}
					else if (misArr [0] == "potion") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getPotionNum (PersistentSingleton<SDDataManager>.Instance.getInteger (misArr[1]));
					}
					else if (misArr [0] == "castleLv") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getMainCastleLevel();
					}
					else if (misArr [0] == "passLv") {
						currNum = PersistentSingleton<SDDataManager> .Instance .GetMaxPassLevel();
					}
					else if (misArr [0] == "upgradeWood") {
						currNum = PersistentSingleton<SDDataManager> .Instance .getWoodMineLv();
					}
					else if (misArr [0] == "unlockJobs") {
						currNum = PlayerPrefs.GetInt ("JobsLockState", 0);
					}
					else if (misArr [0] == "unlockForge") {
						currNum = PlayerPrefs.GetInt ("ForgeLockState", 0);
					}
					else if (misArr [0] == "exchangeMaterial") {
						currNum = PlayerPrefs.GetInt ("ExchangeMaterialState", 0);
					}
				}
				else {
						
					currNum = PersistentSingleton<SDDataManager> .Instance .getTargetProgressNum(npcId);
				}

				break;
			}
		}

		// The requirement comes from the third mission field and overrides the value read above.
		// The id must match a row, because an empty mission has no third field.
		maxNum = getTagetReqNum (missionStr);

		if (currNum >= maxNum) {
			isFinish = true;
		} else {
			isFinish = false;
		}

		return isFinish;
	}

	public int getTagetReqId(string targetMission){



		// Reads the second mission field as the id, while getTagetReqNum reads the third field as
		// the count.
		string[] missionArr = targetMission.Split (',');
		int reqId =  PersistentSingleton<SDDataManager> .Instance .getInteger (missionArr [1]);

		return reqId;
	}
	public string getTagetReqName(int id, string type){
		string name = string.Empty;

		if (type == "potion") {
			name = PersistentSingleton<SDDataManager> .Instance .getPotionNameById (id);
		} else if (type == "material" ) {
			name = PersistentSingleton<SDDataManager> .Instance .getMaterialNameById (id);
		} else if (type.Contains ("hire")) {
			name = SDGameManager.T (type.Substring(4));
		} else if (type.Contains ("forge")) {
			name = id + string.Empty;
		}
		else if (type == "killBoss") {
			name = id + string.Empty;
		}

		// Kinds that match no branch return an empty name, which leaves {0} blank.
		return name;
	}

	public int getTagetReqNum(string targetMission){



		string[] missionArr = targetMission.Split (',');
		int reqNum =  PersistentSingleton<SDDataManager> .Instance .getInteger (missionArr [2]);

		return reqNum;
	}
}
