/*
 * Toggles the showTrainReddot flag on each check, so the dot shows on every other call, starting
 * with the first.
 */
using UnityEngine;

public class RTRedDotTrain : RTBasicRedDotController
{

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:Train");
		hideRedDot ();

		if (PlayerPrefs.GetInt ("showTrainReddot", 0) == 0) {
			PlayerPrefs.SetInt ("showTrainReddot", 1);
			showRedDot ();
		} else {
			PlayerPrefs.SetInt ("showTrainReddot", 0);
		}
	}
}
