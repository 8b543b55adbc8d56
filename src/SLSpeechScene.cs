/*
 * Shows a list of text lines as a timed caption sequence. ShowSpeechScene stores the lines and a
 * completion event, then starts a coroutine that may scroll a background, fades each line in and
 * out, fires the event and may hide the object.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class SLSpeechScene : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Static, so a later ShowSpeechScene call on any instance replaces the list and event that a
	/// running coroutine is reading.
	/// </summary>
	public static List<string> speeches = new List<string> ();
	public Text speechText;
	public bool isScroll;
	public bool scrollDirIsUp;
	public UnityEngine.Transform bgImage;
	public float scrollDistance = 30;
	public bool isFade = true;

	protected static UnityEvent eve;

	// Use this for initialization
	void Start ()
	{
		speechText.text = string.Empty;
	}

	public void ShowSpeechScene (List<string> sps, UnityEvent e)
	{
		speeches = sps;
		eve = e;
		StartCoroutine (IEStartSpeech ());
	}

	public IEnumerator IEStartSpeech ()
	{
		UnityEngine.Color speechTextColor = speechText.color;
		UnityEngine.Color clearColor = speechTextColor;
		clearColor.a = 0;
		speechText.color = clearColor;
		if (isScroll) {
		yield return new UnityEngine.WaitForSeconds (1.5f);
			if (scrollDirIsUp) {
				bgImage.DOLocalMove (bgImage.localPosition + new UnityEngine.Vector3 (0, scrollDistance, 0), 5);
			} else {
				bgImage.DOLocalMove (bgImage.localPosition - new UnityEngine.Vector3 (0, scrollDistance, 0), 5);
			}
		}
		
		for (int i = 0; i < speeches.Count; i++) {
			string s = speeches [i];
			speechText.text = s;
			speechText.DOFade (1, 2);
			// Each line takes 3 s: 2.5 s shown, with the 2 s fade-in inside it, plus 0.5 s fading
			// out. Three lines take 9 s before the final 2 s pause.
			yield return new UnityEngine.WaitForSeconds (2.5f);
			speechText.DOFade (0, 0.5f);
			yield return new UnityEngine.WaitForSeconds (0.5f);
		}

		yield return new UnityEngine.WaitForSeconds (2f);

		if (isFade) {
			UnityEngine.CanvasGroup c = this.transform.GetComponent<UnityEngine.CanvasGroup> ();
			// The event fires as soon as this fade starts, not when it ends; deactivation comes 2
			// s later, when the fade is done.
			c.DOFade (0, 2);
		}
		
		if (eve != null) {
			eve.Invoke ();
		}

		yield return new UnityEngine.WaitForSeconds (2f);
		if (isFade) {
			gameObject.SetActive (false);
		}
	}
}
