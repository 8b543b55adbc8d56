using UnityEngine;

public class RTSaveDataPerMin : MonoBehaviour {
	public float t = 60;
	public float backupt = 400;

	// Update is called once per frame
	void Update () 
	{
		if(SDDataManager.Instance != null && SDDataManager.Instance.playerData != null)
		{
			// Unscaled time, so a zero timeScale does not stop the minute timer.
			t -= Time.unscaledDeltaTime;
			if(t <= 0)
			{
				t = 60;
				// Each elapsed 60 seconds adds 60 to online time before saving.
				SDDataManager.Instance.ChangePlayerOnlineTime(60);
				GameDataEditor.GDEDataManager.Save();
			}
			// The backup timer only counts while player data exists.
			backupt -= Time.unscaledDeltaTime;
		}

		if(backupt <= 0)
		{
			// First backup after 400 seconds, then every 95 seconds.
			backupt = 95;
			GameDataEditor.GDEDataManager.SaveBackup();
		}
		
	}

	//iPhone 使用此代块保存
	void OnApplicationFocus(bool focus)
    {
        // if you have state to save this is also a good place
        // to save it in case your game is backgrounded or
        // the user switches to another app
		if(SDDataManager.Instance != null && SDDataManager.Instance.playerData != null)
		{
			// Saves when the app loses focus.
			if(!focus)
			{
				GameDataEditor.GDEDataManager.Save();
			}
		}
		
    }

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> paused.</param>
	void OnApplicationPause(bool pauseStatus)
	{
		if(SDDataManager.Instance != null && SDDataManager.Instance.playerData != null)
		{
			if(pauseStatus)
			{
				// Saves when the app is paused or sent to the background.
				GameDataEditor.GDEDataManager.Save();
			}
		}
		
	}	
}
