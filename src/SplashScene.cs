/*
 * Waits for one frame end and 0.4 s on start; the move to SLHome happens only when LoadFirstScreen
 * is called.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{
	public void LoadFirstScreen ()
	{
		Application.LoadLevel ("SLHome");
	}

	public void Start ()
	{
		StartCoroutine (WaitAndGotoFirstScene ());
	}

	public IEnumerator WaitAndGotoFirstScene ()
	{
		yield return new WaitForEndOfFrame ();
		yield return new WaitForSeconds (0.4f);
	}
}
