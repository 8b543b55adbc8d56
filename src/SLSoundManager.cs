using UnityEngine;

/// <summary>
/// Music and sound effects, loaded as the "Music/bgm" prefab by SDGameManager; SDGameManager sets
/// the music volume on audioSource. Nothing is heard here, so the music and effect calls do nothing.
/// </summary>
public class SLSoundManager : MonoBehaviour
{
	public AudioSource audioSource;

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
	}

	public void playStartButtonEffect()
	{
	}

	public void playBossCominEffect()
	{
	}

	/// <summary>
	/// Plays effect number soundIndex, e.g. 0 for a button press.
	/// </summary>
	public void PlayButtonSound(int soundIndex)
	{
	}
}
