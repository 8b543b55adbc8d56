using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Root of the "new" scene: plays the opening story, then records that it played (read by
/// RTStartScene as openSceneAnimPlayed) and goes on to the home scene.
/// </summary>
public class RTNewScene : MonoBehaviour
{
	public SLSpeechScene speechScene;

	void Start ()
	{
		List<string> speeches = new List<string> ();
		speeches.Add (SDGameManager.T ("OPEN_STORY_1"));
		speeches.Add (SDGameManager.T ("OPEN_STORY_2"));
		speeches.Add (SDGameManager.T ("OPEN_STORY_3"));
		UnityEvent storyEnded = new UnityEvent ();
		storyEnded.AddListener (storyEndedCallback);
		speechScene.ShowSpeechScene (speeches, storyEnded);
	}

	public void storyEndedCallback ()
	{
		PlayerPrefs.SetInt ("openSceneAnimPlayed", 1);
		SLLoadingSceneController.loadingScenePreAnimationName = string.Empty;
		SLLoadingSceneController.LoadScene ("HomeScene");
	}
}
