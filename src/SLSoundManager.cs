using UnityEngine;

/// <summary>
/// Music and sound effects, loaded as the "Music/bgm" prefab by SDGameManager. It keeps what plays:
/// the current music and the last effect; SDGameManager sets the music volume on audioSource.
/// </summary>
public class SLSoundManager : MonoBehaviour
{
	public AudioSource audioSource;
	public string currentMusicName = string.Empty;
	public string lastEffectName = string.Empty;

	void Awake()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		if (audioSource == null)
		{
			audioSource = gameObject.AddComponent<AudioSource>();
		}
	}

	public void ChangeMusicTo(string musicName)
	{
		currentMusicName = musicName;
	}

	public void playStartButtonEffect()
	{
		lastEffectName = "startButton";
	}

	public void playBossCominEffect()
	{
		lastEffectName = "bossComing";
	}

	/// <summary>
	/// Plays effect number soundIndex, e.g. 0 for a button press.
	/// </summary>
	public void PlayButtonSound(int soundIndex)
	{
		lastEffectName = "effect" + soundIndex;
	}
}
