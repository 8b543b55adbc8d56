using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_IOS
#endif
using System.IO;

public class RTSharePanel : MonoBehaviour
{

    public Text kingdomNameInfo1;
    public Text kingdomNameInfo2;
    public Text playerInfoText;
    public Image codeImage;
    public Sprite[] codeSps;

    public SDPageController pageController;
    AndroidJavaObject m_ANObj;
    public void showSharePanel()
    {
        transform.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);
        initSharePanel();
    }

    public void initSharePanel()
    {
        kingdomNameInfo1.text = PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName;
        int r = PersistentSingleton<SDDataManager>.Instance.GetDimension();
        kingdomNameInfo2.text = SDGameManager.T("RebornTimes") + r;
        float time = (float)PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime() / 60f;
        float timeScale = Mathf.Round(time * 100f) / 100f;
        playerInfoText.text = SDGameManager.T("PlayerGameTime") + ":" + timeScale + SDGameManager.T("MINUTE") + "\n";
        playerInfoText.text += SDGameManager.T("PlayerBattleTimes") + ":" + PlayerPrefs.GetInt("battleTimes", 0) + "\n";
        playerInfoText.text += SDGameManager.T("PlayerMaxPassLevel") + ":" + PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
        pageController.showHeroesToShare();
        codeImage.sprite = codeSps[0];
    }


    public void closeBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    public void ShareButtonTapped()
    {
        checkPermission();
        string file = CaptureScreenshot();
        string subject = string.Empty;
        string text = SDGameManager.T("Share");
        if (InitNotificator())
        {
            m_ANObj.Call("ShareApp", subject, text, file);
        }
    }
    /// <summary>
    /// 验证是否具有权限
    /// </summary>
    public void checkPermission()
    {

        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ac = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)" || LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
        {
            ac.Call("checkPermission", "cn");
        }
        else
        {
            ac.Call("checkPermission", "en");
        }
    }
    //init
    bool InitNotificator()
	{
		if (m_ANObj != null) return true;
		try
		{
			Debug.Log("Mira Init AndroidNotificator......");
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); // Init ActivityClass
			m_ANObj =ajc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		catch
		{
			Debug.Log("Mira Init AndroidNotificator Fail");
			return false;
		}
		if (m_ANObj == null)
		{
			Debug.Log("Mira Init AndroidNotificator Not Found");
			return false;
		}
        return true;
    }

    public string CaptureScreenshot()
    {
        string p = Application.persistentDataPath + "/screenshot.png";

        Rect myRect = new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width * 1.0f, Screen.height * 1.0f);
        Texture2D t2D = new Texture2D((int)myRect.width, (int)myRect.height, TextureFormat.RGB24, false);
        t2D.ReadPixels(myRect, 0, 0);
        t2D.Apply();

        byte[] pngBytes = t2D.EncodeToPNG();
        File.WriteAllBytes(p, pngBytes);

        return p;

    }
}
