/*
 * Runs a redeem-code panel. The typed code is sent to the current Android activity's checkRedeem,
 * and a loading panel covers the wait. The outcome is handled by CheckRedeemSuccess,
 * CheckRedeemFailWithResultCode or CheckRedeemFail, each of which hides the loading panel. Success
 * grants 100 gems with a reward popout, and a failure sets the status text and shows a localized
 * popout message.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RTRedeem : MonoBehaviour
{
  AndroidJavaObject m_ANObj;
  public Transform redeemPanel;
  public Transform LoadingPanel;

  public Text  text;
  public InputField inputField;


  public void showRedeemPanel()
  {
    PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(redeemPanel);
  }

  public void hideRedeemPanel()
  {
    PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(redeemPanel);

  }

  public void redeemBtnTapped()
  {
    // If the activity cannot be found, nothing happens, not even the loading panel.
    if (InitIPA())
    {
      showLoading();

      // The input text is passed as typed, empty included, after a fixed first argument.
      m_ANObj.Call("checkRedeem", "infiniteknight", inputField.text);
      Debug.Log("Pelnolix showRedeemView processing:" + inputField.text);
    }
  }

  public void showLoading()
  {
    LoadingPanel.gameObject.SetActive(true);
    // Loading hides itself after 10 seconds if no result arrives. An earlier result hides it
    // sooner, and the pending Invoke then only sets it inactive again.
    Invoke("hideLoading",10);
  }

  public void hideLoading()
  {
    LoadingPanel.gameObject.SetActive(false);
  }

  public void CheckRedeemSuccess(string str)
  {
    Debug.Log("Pelnolix CheckRedeemSuccess");
    hideLoading();
    text.text = "兑换成功";
    // The amount is always 100, whatever string the callback receives.
    getGem(100);
  }
  public void getGem(int num)
  {
    Debug.Log("pelnolix==get Gem:" + num);
    
    // Rich text: a white-colored glyph followed by the count, so 100 gives the glyph then "100".
    string str = "<color=#FFFFFF>②</color>" + num;
 
    SLPopoutController.CreateGemRewardsPopoutAlert(SDGameManager.T("YouGetRewards"), str, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null,"Windows/PopoutGemRewardConfirmCon");

    // The popout is created first, and then the gem total is changed by num.
    PersistentSingleton<SDDataManager>.Instance.ChangeGem(num);
  }


  public void CheckRedeemFailWithResultCode(string resultCode)
  {
    Debug.Log("Pelnolix CheckRedeemFailWithResultCode:" + resultCode);
    hideLoading();
    // Code "2" gets the RedeemUsed message. Any other code is appended to the status text and gets
    // RedeemFail.
    if (resultCode == "2")
    {
      text.text = "该兑换码已经兑换过";

      string b = SDGameManager.T("RedeemUsed");
      SLPopoutController.CreatePopoutMessage(b, 901);
    }
    else
    {
      text.text = "兑换失败：" + resultCode;

      string s = SDGameManager.T("RedeemFail");
      SLPopoutController.CreatePopoutMessage(s, 901);
    }
  }

  public void CheckRedeemFail(string str)
  {
    Debug.Log("Pelnolix CheckRedeemFail");
    hideLoading();
    text.text = "兑换失败";

    string a = SDGameManager.T("RedeemFail");
    SLPopoutController.CreatePopoutMessage(a, 901);
  }

  /// <summary>
  /// Same cached currentActivity lookup as in the push manager; returns false on an exception or a
  /// null activity.
  /// </summary>
  bool InitIPA()
  {

    if (m_ANObj == null)
    {
      try
      {
        Debug.Log("Pelnolix Init IPA......");
          AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
      }
      catch
      {
        Debug.Log("Pelnolix Init IPA Fail");
        return false;
      }
    }
    if (m_ANObj == null)
    {
      Debug.Log("Pelnolix Init IPA Not Found");
      return false;
    }
    return true;
  }
}
