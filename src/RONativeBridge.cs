using UnityEngine;

/// <summary>
/// Calls into the Android activity: CallFromUnity(method, param) runs the activity's method of that
/// name with one string and returns its string answer (e.g. "systemLanguage").
/// </summary>
public class RONativeBridge : PersistentSingleton<RONativeBridge>
{
	public string CallFromUnity(string method, string param)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<string>(method, param);
	}
}
