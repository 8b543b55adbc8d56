/*
 * Asks for a rating at set battle counts until the player answers once. Confirm opens the store
 * page; cancel opens a second popup that offers to send feedback by mail. Both answers set
 * InfiniteKniightRateState to 1, and checkRateState reads that value to stop all later prompts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTRateController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void checkIfShowRate()
    {
        bool isShowRateWindow = checkRateState();
        if (isShowRateWindow)
        {

            string template = SDGameManager.T("RATE_CONTENT");
            SLPopoutController.RatePopout(string.Empty, template, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController p, SLPopoutController.PopoutWindowAlertActionType t)
            {
                if (t == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                {
                    goToRate();
                }
                else if (t == SLPopoutController.PopoutWindowAlertActionType.OnCancel)
                {
                    // Declining also counts as an answer, so the prompt never returns even if no
                    // feedback is sent.
                    PlayerPrefs.SetInt("InfiniteKniightRateState", 1);
                    string template2 = SDGameManager.T("RATE_FEEDBACK_CONTENT");
                    SLPopoutController.FeedbackPopout(string.Empty, template2, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, delegate (SLPopoutController c, SLPopoutController.PopoutWindowAlertActionType u)
                    {
                        if (u == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
                        {
                            goToSendFeedBack();
                        }
                    }, "con");
                }
            }, "con");
        }
    }

    public void goToRate()
    {
        PlayerPrefs.SetInt("InfiniteKniightRateState", 1);
         Application.OpenURL("https://www.taptap.com/app/144794");
    }

    public void goToSendFeedBack()
    {
            Application.OpenURL("mailto:feedback@studio.example");

    }

    public bool checkRateState()
    {
        bool isShowRateWindow = false;
        // This key's spelling must match both writes exactly, or players who already answered
        // would be asked again.
        if (PlayerPrefs.GetInt("InfiniteKniightRateState", 0) == 0)
        {
            int battleTimes = PlayerPrefs.GetInt("battleTimes", 0);
            // Only these exact counts trigger: battleTimes 9 shows nothing, while 8 shows the
            // prompt if it is still unanswered.
            if (battleTimes == 3 || battleTimes == 8 || battleTimes == 15 || battleTimes == 25 || battleTimes == 50 || battleTimes == 100 || battleTimes == 150)
            {
                isShowRateWindow = true;
            }
        }
        return isShowRateWindow;
    }

}
