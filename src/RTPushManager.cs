/*
 * Schedules reminder notifications through the current Android activity when the app pauses, and
 * clears them when it regains focus. With pushes enabled, the first pause calls
 * pushNotiAfter10Min, the next pushNotiAfter20Min and every later one pushNotiDaily. PlayerPrefs
 * flags record how far this progression has gone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RTPushManager : MonoBehaviour
{
  AndroidJavaObject m_ANObj;

  public void OnApplicationPause(bool pause)
  {
    if (pause)
    {
      Debug.Log("Pelnolix OnApplicationPause true");
      if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush)
      {
        // Each flag is set before its call, so the progression moves on even if the activity
        // lookup fails and nothing is scheduled.
        if (PlayerPrefs.GetInt("PushNoti10", 0) == 0)
        {
          PlayerPrefs.SetInt("PushNoti10", 1);
          pushNotiAfter10Min();
        }
        else if (PlayerPrefs.GetInt("PushNoti20", 0) == 0)
        {
          PlayerPrefs.SetInt("PushNoti20", 1);

          pushNotiAfter20Min();
        }
        else
        {
          pushNotiDaily();
        }
      }
    }
    else
    {
      Debug.Log("Pelnolix OnApplicationPause false");
    }

  }

  public void OnApplicationFocus(bool focus)
  {
    if (focus)
    {

      Debug.Log("Pelnolix OnApplicationFocus true");
      // Every focus gain asks the activity to clear notifications, including ones scheduled on the
      // last pause.
      clearPush();
    }
    else
    {
      Debug.Log("Pelnolix OnApplicationFocus false");

    }

  }

  // Each reminder is scheduled (and cleared) by the Android activity, under the same name.
  public void pushNotiAfter10Min()
  {
    if (InitNotificator())
    {
      m_ANObj.Call("pushNotiAfter10Min");
    }
  }

  public void pushNotiAfter20Min()
  {
    if (InitNotificator())
    {
      m_ANObj.Call("pushNotiAfter20Min");
    }
  }

  public void pushNotiDaily()
  {
    if (InitNotificator())
    {
      m_ANObj.Call("pushNotiDaily");
    }
  }

  public void clearPush()
  {
    if (InitNotificator())
    {
      m_ANObj.Call("clearPush");
    }
  }

  /// <summary>
  /// Looks up UnityPlayer.currentActivity once and caches it. After an exception nothing is cached,
  /// so the next push call tries the lookup again.
  /// </summary>
  bool InitNotificator()
  {
    if (m_ANObj == null)
    {
      try
      {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
      }
      catch
      {
        Debug.Log("Pelnolix Init Notificator Fail");
        return false;
      }
    }
    return m_ANObj != null;
  }
}
