/*
 * Turns the Android back key (Escape) into UI navigation. A press closes the most recently
 * registered panel in popStacks or, when the stack is empty or the game has finished, runs the
 * back action for the current scene through changeScene. Other UI registers panels with addToStack
 * and removeFromStack. A 0.3-second cooldown separates presses, and nothing happens while an
 * SLPopoutController popout is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public class RTAndroidBackController : PersistentSingleton<RTAndroidBackController>
{
  public bool enableBackBtn = true;
  /// <summary>
  /// Used as a stack: the last entry is the panel on top.
  /// </summary>
  public List<Transform> popStacks;
  public float cdTime = 0.3f;

  void Start()
  {
    popStacks.Clear();
  }

  // Update is called once per frame
  void Update()
  {

    // cdTime starts at 0.3, so presses in the first 0.3 seconds after the component starts are
    // ignored too.
    if (cdTime > 0)
    {
      cdTime -= Time.deltaTime;
      return;
    }
    if (enableBackBtn == false)
    {
      return;
    }
    if (Input.GetKeyUp(KeyCode.Escape))
    {
      // The cooldown is rearmed before acting, so a second key-up within 0.3 seconds does nothing.
      cdTime = 0.3f;
      if (SLPopoutController.isShowingPopout == false)
      {
        // A finished game skips closing panels, so Escape goes straight to the scene action even
        // if panels are still registered.
        if (popStacks.Count == 0 || PersistentSingleton<SDGameManager>.Instance.isGameFinished==true)
        {
          changeScene();
        }
        else
        {
          // The top panel is faded out, but this method does not take it off popStacks; the list
          // only shrinks through removeFromStack or clearStack.
          PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(popStacks[popStacks.Count - 1]);
        }
        // This runs after either branch, including when changeScene has just opened a confirm
        // popout.
        resumeGame();
      }
    }

  }

  public void clearStack()
  {
    popStacks.Clear();
  }

  public void addToStack(Transform trans)
  {
    popStacks.Add(trans);
  }

  public void removeFromStack()
  {
    if (popStacks.Count >= 1)
    {
      popStacks.Remove(popStacks[popStacks.Count - 1]);
    }

  }




  public void changeScene()
  {
    string scence = SceneManager.GetActiveScene().name;

    // HomeScene returns to Open without asking, Open asks before quitting, and GameScene asks
    // before going home. Any other scene does nothing.
    if (scence == "HomeScene")
    {
      this.clearStack();
      SLLoadingSceneController.LoadScene("Open");
      SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;

    }
    else if (scence == "Open")
    {

      SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("ASK_QUIT_GAME"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, d) =>
      {
        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
        {
          Debug.Log("==========================QUIT");
          Application.Quit();
        }
      }, "con");

    }
    else if (scence == "GameScene")
    {
      //show are u sure quit to home page
      SLPopoutController.CreatePopoutAlert(string.Empty, SDGameManager.T("BACK_HOME_HINT"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c,d) =>
      {
        if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
        {
          this.clearStack();
          SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
          SLLoadingSceneController.LoadScene("HomeScene");

          // Confirming also sets goldRate back to 1, turns isSpeed3ModeEnabled off and sets
          // isShowInteAds to true.
          PersistentSingleton<SDGameManager>.Instance.goldRate = 1f;
          PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled = false;
          PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true;

        }
      }, "con");
    }

  }

  public void resumeGame()
  {
    string scence = SceneManager.GetActiveScene().name;

    if (scence == "GameScene")
    {
      // A finished game stays paused. Otherwise the game is unpaused, even if it was not paused
      // before.
      if (PersistentSingleton<SDGameManager>.Instance.isGameFinished == true)
      {
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
      }
      else
        PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
    }
  }

}
