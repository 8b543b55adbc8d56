/*
 * Keeps the coin and gem labels current and opens the target, achievement, settings and in-app
 * store panels. Start registers for two notifications named after the two label handlers, then
 * calls both handlers once. Each button handler logs a click event, sets its panel's scale to one,
 * fades it in, then has the panel's own component initialize it. Settings and store also set the
 * game manager's paused flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SLPlayerInfoController : MonoBehaviour
{
    public Text coinText;
    public Text gemText;

    public Transform targetPanel;
    public Transform achievePanel;
    public Transform settingPanel;
    public Transform inPurchaseStorePanel;

    public RTBasicRedDotController redDotTarget;
    public RTBasicRedDotController redDotAchievement;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "CoinsNumberChanged");
        NotificationCenter.DefaultCenter.AddObserver(this, "GemsNumberChanged");

        // Calling the handlers directly fills the labels at startup rather than waiting for the
        // first change notification.
        CoinsNumberChanged();
        GemsNumberChanged();

        checkRedDotState();
    }

    public void checkRedDotState()
    {
    }

    public void CoinsNumberChanged()
    {
        // A missing label is skipped, so the controller works without a coin text assigned.
        if (coinText != null)
        {
            coinText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.GetCoin());
        }
    }

    public void GemsNumberChanged()
    {
        if (gemText != null)
        {
            gemText.text = BigNumber.getBigNumber(PersistentSingleton<SDDataManager>.Instance.GetGem());
        }
    }

    public void achieveBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "Achieve");

        // Scale is set to one before the fade-in starts, so the panel animates at full size.
        achievePanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(achievePanel);

        // The achievement panel object must carry an RTAchievementPanel; otherwise GetComponent
        // returns null and the next call throws.
        RTAchievementPanel achievementPanel = achievePanel.GetComponent<RTAchievementPanel>();
        achievementPanel.initAchievePanel();
        achievementPanel.resetScollViewPosition();
    }

    public void targetBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "Target");

        targetPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(targetPanel);

        RTTargetPanel tPanel = targetPanel.GetComponent<RTTargetPanel>();
        tPanel.initTargetPanel();
        tPanel.resetScollViewPosition();
    }

    public void settingBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "Setting");

        settingPanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(settingPanel);

        // Nothing in this class clears the paused flag once it is set.
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;

        RTSettingPanel setPanel = settingPanel.GetComponent<RTSettingPanel>();
        setPanel.initSettingPanel();
    }

    public void inPurchaseStoreBtnTapped()
    {
        Umeng.Analytics.Event("ClickEvent", "InPurchaseStore");

        PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;

        inPurchaseStorePanel.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(inPurchaseStorePanel);

        RTPurchasePanel purchasePanel = inPurchaseStorePanel.GetComponent<RTPurchasePanel>();
        purchasePanel.initInPurchaseStore();
    }
}
