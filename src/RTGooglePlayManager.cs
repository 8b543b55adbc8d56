/*
 * Login result callbacks that set the linked RTStartScene's isDeviceSupportGooglePlay flag, or do
 * nothing if no scene is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class RTGooglePlayManager : MonoBehaviour
{
  public RTStartScene startScene;

  public void LoginFail()
  {
    if(startScene!=null)
      startScene.isDeviceSupportGooglePlay = false;

  }

  public void LoginSuccess()
  {
    if (startScene != null)
      startScene.isDeviceSupportGooglePlay = true;

  }
}
