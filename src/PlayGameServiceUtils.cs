/*
 * Turns on Play Games debug logging, activates the Play Games platform, stores a static instance,
 * and signs in the local user, logging whether it worked.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayGameServiceUtils : MonoBehaviour
{
 public static PlayGameServiceUtils instance;

 private static System.Action<bool> cma;
 

 // Use this for initialization
 void Start()
 {
     PlayGamesPlatform.DebugLogEnabled = true;
     PlayGamesPlatform.Activate();

     instance = this;
     
     // The callback only logs the result. Nothing else waits on sign-in here.
     Social.localUser.Authenticate(success =>
     {
         if (success)
         {
             Debug.Log("kiro授权成功！");
         }
         else
         {
             Debug.Log("kiro失败！");
         }
     });
 }

 void Update () {
     
 }
}
