/*
 * Shows the hire red dot when at least knightsRefreshSeconds have passed since the time stored
 * under employersRefreshTime.
 */
using UnityEngine;
using System;
using System.Globalization;

public class RTRedDotHire : RTBasicRedDotController
{

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:Hire");
		int refrehDuring = SDConstants.knightsRefreshSeconds;
		hideRedDot ();
		string current_datetime_data = PersistentSingleton<SDDataManager> .Instance .getMyCurrTime ().ToString("yyyyMMddHHmmss");
		string lastRefreshTimeStr = PlayerPrefs.GetString ("employersRefreshTime", "19700101000000");
		// The 1970 default makes the span huge when nothing is stored. ParseExact throws if the
		// stored text does not match the format.
		DateTime lastRefreshTimeDT = DateTime.ParseExact (lastRefreshTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
		TimeSpan span = PersistentSingleton<SDDataManager> .Instance .getMyCurrTime ().Subtract (lastRefreshTimeDT);
		if (span.TotalSeconds >= SDConstants.knightsRefreshSeconds) {
			showRedDot ();
		}
	}
}
