/*
 * Shows one achievement row picked by id. initAchieve finds the row in the achievement CSV and
 * fills in the title, description, goal and rewards. It reads the current progress from
 * SDDataManager, then sets the claim button, the received image and the red dot from
 * isAchieveReceived and that progress. achieveBtnTapped pays the coin and gem rewards, records the
 * claim and reruns initAchieve.
 */
using UnityEngine;
using SL.SimpleDefense;
using UnityEngine.UI;

using System.Collections.Generic;

public class RTSingleAchieve : MonoBehaviour {
	public Text achieveTitle;
	public Text achieveContent;
	public Text achieveProgress;
	public Text achieveGoldNum;
	public Text achieveGemNum;
	public Button achieveReceiveBtn;
	public Text achiveNotFinishText;
	public Text achieveState;
	public Image imgRewardReceived;
	

	public int id;
	public string achieveType;

	public int achieveReqNum;
	public int achieveCurrNum;

	public int achieveBonusGoldNum;
	public int achieveBonusGemNum;

	public bool isAchieveFinished;
	public bool isAchieveReceived;

	protected RTAchievementPanel achievePanel;
    public RTBasicRedDotController redDotAchieve;
	
	void Start () {
		
	}

	public void initAchieve()
	{
        // The red dot is hidden first and shown again below only for a finished, unclaimed
        // achievement.
        redDotAchieve.hideRedDot();
		List<Dictionary<string,string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("achievement");
		
		// The row is matched by parsing its id column. If no row matches, the goal, rewards and
		// progress keep their previous values.
		for(int i=0;i<list.Count;i++)
		{
			Dictionary<string,string> data = list[i];
			if(PersistentSingleton<SDDataManager>.Instance.getInteger(data["id"]) == id)
			{

				achieveTitle.text = SDGameManager.T("ACHI_NAME_"+id);

				// The localized description receives the raw achieveNum text as its {0} argument.
				string content = string.Format(SDGameManager.T(data["des"]),data["achieveNum"]);
				achieveContent.text = content;

				achieveType = data["achieveType"];

				achieveReqNum = PersistentSingleton<SDDataManager>.Instance.getInteger(data["achieveNum"]) ;
				achieveBonusGoldNum = PersistentSingleton<SDDataManager>.Instance.getInteger(data["rewardGold"]) ;
				achieveBonusGemNum = PersistentSingleton<SDDataManager>.Instance.getInteger(data["rewardDiamond"]) ;

				achieveCurrNum = getAchieveCurrNum(achieveType);
				break;
			}
		}

		achieveProgress.text = SDGameManager.T("Completeness") + achieveCurrNum + "/" + achieveReqNum;

		// The progress text is cleared once the goal is met.
		if(achieveCurrNum >=achieveReqNum)
		{
			achieveProgress.text  = string.Empty;
		}

		achieveGoldNum.text = string.Empty + BigNumber.getBigNumber(achieveBonusGoldNum);

		achieveGemNum.text = string.Empty + achieveBonusGemNum ;

		if(isAchieveReceived == true)
		{
			achieveReceiveBtn.gameObject.SetActive(false);

			imgRewardReceived.gameObject.SetActive(true);
		
			achiveNotFinishText.gameObject.SetActive(false);
		}
		else
		{
			achieveReceiveBtn.gameObject.SetActive(true);
			
			imgRewardReceived.gameObject.SetActive(false);

			if(achieveCurrNum >= achieveReqNum)
			{
				achieveReceiveBtn.interactable = true;

				isAchieveFinished = true;

				achieveReceiveBtn.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
				achieveState.text = SDGameManager.T("GotRewards");
				
				achiveNotFinishText.gameObject.SetActive(false);

                redDotAchieve.showRedDot();
			}
			else
			{
				isAchieveFinished = false;
				achieveReceiveBtn.interactable = false;
			
				achieveReceiveBtn.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
				
				achieveState.text = string.Empty;

				achiveNotFinishText.gameObject.SetActive(true);
			}
		}


	}

	public int getAchieveCurrNum(string type)
	{
		int currNum = PersistentSingleton<SDDataManager>.Instance.getAchievementDataByType(type);

		return currNum;

	}

	/// <summary>
	/// initAchieve makes the button interactable only when progress meets the goal, so this handler
	/// does not check again. It grants both rewards, then setAchievementReceived stores the claim
	/// before initAchieve redraws the row as received.
	/// </summary>
	public void achieveBtnTapped()
	{
		

		PersistentSingleton<SDDataManager>.Instance.ChangeCoin(achieveBonusGoldNum);
		PersistentSingleton<SDDataManager>.Instance.ChangeGem(achieveBonusGemNum);

		isAchieveReceived =true;

		string str = SDGameManager.T("YouGetRewards") +" " +achieveBonusGoldNum + SDGameManager.T("Coins") +"," + achieveBonusGemNum + SDGameManager.T("Diamonds");

		
		SLPopoutController.CreatePopoutMessage(str, 901, null);

		{
			PersistentSingleton<SDDataManager>.Instance.setAchievementReceived(id);
			
			initAchieve();

            redDotAchieve.hideRedDot();
		}


	}
	
}
