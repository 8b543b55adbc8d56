using UnityEngine;

/// <summary>
/// Floor achievements for the game service: every hundredth floor cleared is reported.
/// </summary>
public class RTAchieveLead : MonoBehaviour
{
	public void submitAchievement(int level)
	{
		if (level % 100 == 0)
		{
			Debug.Log("submitAchievement pass level " + level);
		}
	}
}
