/*
 * Field map screen. The altar opens the star-up panel and clears its red dot, while the five other
 * buildings only show a popup tied to pass level 500.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTFieldPanel : MonoBehaviour {

    public ScrollRect scrollRect;
    public RTStarUpPanel rTStarUpPanel;

    public RTBasicRedDotController redDotController;
    // Use this for initialization
    void Start () {
	
	}
    public void resetScollViewPosition() {
        // Puts the map content at (500, 500) rather than at the origin.
        scrollRect.content.localPosition = new Vector3(500, 500, 0);
    }
    public void altarBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rTStarUpPanel.transform);
        rTStarUpPanel.initStarUpPanel();
        redDotController.hideRedDot();
    }
    public void GoldMineBtnTapped() {
        popWillOpenMsg();
    }
    public void MountainBtnTapped() {
        popWillOpenMsg();
    }
    public void TreasureHouseBtnTapped() {
        popWillOpenMsg();
    }
    public void PortBtnTapped() {
        popWillOpenMsg();
    }
    public void smallHouseBtnTapped() {
        popWillOpenMsg();
    }

    public void popWillOpenMsg() {
        // Below level 500 the popup names 500 as the pass level needed; at 500 or more it shows
        // the will-open-soon message.
        int level = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        string message = string.Format(SDGameManager.T("PassLevelMsg"), 500);
        if (level >= 500) {
            message = SDGameManager.T("MSG_WILL_OPEN_SOON");
        }
        SLPopoutController.CreatePopoutMessage(message, 901);
    }
    public void closeBtnTapped() {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);

    }
}
