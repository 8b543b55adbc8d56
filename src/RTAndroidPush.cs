/*
 * A settings toggle for push notifications. The label shows the localized ON or OFF for
 * SDDataManager's settingData.enablePush, and each tap flips that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class RTAndroidPush : MonoBehaviour
{
  public Text stateText ;
  public RTPushManager pushManager;
  // Start is called before the first frame update
  void Start()
  {
    UpdatePushState();

  }

  public void UpdatePushState ()
  {
    if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush == true)
    {
      stateText.text = SDGameManager.T("ON");
    }
    else
    {
      stateText.text = SDGameManager.T("OFF");
    }

  }

  /// <summary>
  /// The flag is inverted first, then the label is read back from it, so the text always matches
  /// the setting.
  /// </summary>
  public void pushBtnTapped()
  {
    if (PersistentSingleton<SDDataManager>.Instance.settingData.enablePush == true)
    {
      PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = false;
    }
    else
    {
      PersistentSingleton<SDDataManager>.Instance.settingData.enablePush = true;
    }

    UpdatePushState();
  }
}
