/*
 * Sells a one-day double-coin period and shows its countdown. initDoubleCoinPanel works out the
 * state from a start time stored in PlayerPrefs. It sets the button's visibility from the best
 * passed level, then either enables buying or sets remainT to the seconds left. Update ticks
 * remainT down each frame, prints it as hh:mm:ss and calls initDoubleCoinPanel again at zero. A
 * negative remainT is the idle marker that stops the ticking. buyDoubleCoinSuccess writes a new
 * start time and re-runs the setup so the countdown starts at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RTDoubleCoinPanel : MonoBehaviour
{
    public Transform doubleCoinBtn;
    public Transform doubleCoinStore;
    /// <summary>
    /// Seconds left in the active period, or -1 when none is running; Update only counts while it
    /// is zero or more.
    /// </summary>
    private float remainT;
    /// <summary>
    /// Length of one double-coin period in seconds, which is 24 hours.
    /// </summary>
    private int duration = 86400;//86400
    public Text cdBtnText;
    public Text cdBtnText2;
    public Text priceText;
    public _2dxFX_GrayScale grayScale;
    public Button buyBtn;
    // Start is called before the first frame update
    void Start()
    {
        cdBtnText.text = string.Empty;
        // Invoke finds the method by its name string, so renaming initDoubleCoinPanel means
        // changing this string too.
        Invoke("initDoubleCoinPanel", 2);//延时
    }

    public void initDoubleCoinPanel()
    {
        int  maxLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        if(maxLevel>=15)
        {
             doubleCoinBtn.transform.gameObject.SetActive(true);
        }
        else
        {
             doubleCoinBtn.transform.gameObject.SetActive(false);
        }

        
        string displayTime = PlayerPrefs.GetString("doubleCoinStartTime", "19700101000000");
        // The default string parses to a time long past, so a player who never bought sees the
        // buyable state; the stored value must keep this exact format or ParseExact throws.
        System.DateTime startTime = System.DateTime.ParseExact(displayTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
        System.DateTime currenTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
        System.TimeSpan elapsedTime = currenTime.Subtract(startTime);
        if(elapsedTime.TotalSeconds >= duration)
        {
            // Turning off the Button component rather than its object keeps it visible but not
            // clickable, and the grayscale effect marks it as bought.
            buyBtn.enabled = true;
            grayScale.enabled =false;
            cdBtnText.text = string.Empty;
            cdBtnText2.text = string.Empty;
            priceText.text = "1 元";
            remainT = -1f;
        }
        else
        {
            buyBtn.enabled = false;
            grayScale.enabled =true;
            cdBtnText.text = string.Empty;
            cdBtnText2.text = string.Empty;
            // Example: a purchase 3600 s ago gives remainT = 86400 - 3600 = 82800, which Update
            // shows as 23:00:00.
            remainT = duration - (float)elapsedTime.TotalSeconds;
            priceText.text = SDGameManager.T("Purchased");
        }
    }

    public void buyDoubleCoinSuccess()
    {
        
        string content = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
        SLPopoutController.CreatePopoutMessage(content, 901, null);

        // initDoubleCoinPanel parses this value back with the same key and format.
        string currentTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
        PlayerPrefs.SetString("doubleCoinStartTime", currentTime);
        PlayerPrefs.SetInt("doubleCoinState", 1);
        initDoubleCoinPanel();
    }

    public void doubleCoinBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(doubleCoinStore);
        initDoubleCoinPanel();
    }
    public void closeBtnTapped ()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(doubleCoinStore);
    }

    void Update()
    {

        if(remainT < 0)
        {
            return;
        }
        remainT -= Time.deltaTime;
        // The int casts truncate: remainT 3725.4 gives h = 1, m = 125 / 60 = 2, s = 5, shown as
        // 01:02:05.
        int h = (int)remainT/3600;
        int m = (int)(remainT%3600)/60;
        int s = (int)(remainT%60);
        string t = $"{(h<10?"0":string.Empty)}{h}:{(m<10?"0":string.Empty)}{m}:{(s<10?"0":string.Empty)}{s}";
        cdBtnText.text = t;
        cdBtnText2.text = SDGameManager.T("TimeLeft")  + t;
        // At zero the setup re-reads the stored start time; the elapsed time then reaches the
        // duration, and remainT goes back to -1.
        if(remainT <= 0 )//时间到
        {
            initDoubleCoinPanel();
        }
    }
}
