/*
 * Starts a purchase by passing a product id to the current Android activity's onPay method, once
 * two debug flags on the game manager allow it; each refusal shows a popup instead.
 */
using UnityEngine;
using I2.Loc;

using System.Security.Cryptography;

public class RTIPAManager : MonoBehaviour
{
	AndroidJavaObject m_ANObj;
    public void BuyProductID(string productId)
    {

        if (PersistentSingleton<SDGameManager>.Instance.DEBUG_SKIP_ADS_AND_PAY)
        {
            string word = SDGameManager.T("该版本无法使用");
            SLPopoutController.CreatePopoutMessage(word, 901, null);

            return;
        }
        if (!PersistentSingleton<SDGameManager>.Instance.DEBUG_ENBLE_PAY)
        {
            string word = SDGameManager.T("该版本暂时无法使用");
            SLPopoutController.CreatePopoutMessage(word, 901, null);
            return;
        }

        if (InitIPA())
        {
            m_ANObj.Call("onPay", productId);
            Debug.Log("Mira BuyProductID processing:" + productId);

        }
    }

    /// <summary>
    /// Looks up the Unity player activity once and caches it in m_ANObj; after an exception or a
    /// null result the field stays null, so the next purchase attempt tries again.
    /// </summary>
    bool InitIPA()
	{
		if (m_ANObj != null) return true;
		try
		{
			Debug.Log("Mira Init IPA......");
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); // Init ActivityClass
			m_ANObj =ajc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		catch
		{
			Debug.Log("Mira Init IPA Fail");
			return false;
		}
		if (m_ANObj == null)
		{
			Debug.Log("Mira Init IPA Not Found");
			return false;
		}
        return true;
    }
}
