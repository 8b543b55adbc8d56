/*
 * Holds the sign-up day items and the knight animation and rare hero panel they share.
 * initSignUpPanel numbers the items by array order, so the array must be in day order.
 * getSignUpReward passes the claim to the first item marked as today, and refershGetrewardBtn
 * turns on the grayscale when that item is already received.
 */
using UnityEngine;
using SL.SimpleDefense;
using UnityEngine.UI;


public class RTSignUpPanel : MonoBehaviour {
    public Transform rareHeroInfoPanel;
	public Transform getKnightAnim;

	public _2dxFX_GrayScale grayScale;

	public RTSignUpItem[] signUpItems;

	public RTRedDotSignUp redDotSignUp;
	
	void Start () {
		
	}

	public void initSignUpPanel()
	{
		for(int i=0;i<signUpItems.Length;i++)
		{
			RTSignUpItem item = signUpItems[i];

			item.dayIndex = i;

			item.initSignUpItem();
		}

		refershGetrewardBtn();
	}

	public void refershGetrewardBtn()
	{

		// If no item is today's, the grayscale keeps its previous state.
		for(int i=0;i<signUpItems.Length;i++)
		{
			RTSignUpItem item = signUpItems[i];
			if(item.isCurrGetRewardDay)
			{
				if(item.isRewardReceived)
				{
					grayScale.enabled = true;
				}
				else
				{
					grayScale.enabled = false;
				}
				break;
			}
			
			

		}
	}

	public void getSignUpReward()
	{
		for(int i=0;i<signUpItems.Length;i++)
		{
			RTSignUpItem item = signUpItems[i];
			if(item.isCurrGetRewardDay)
			{

				item.getReawrd();
				break;
			}
		}

		refershGetrewardBtn();
	}

    public void closeBtnTapped()
    {
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);

		redDotSignUp.CheckRedDot();
		
    }

}
