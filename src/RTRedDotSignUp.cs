/*
 * Shows the sign-up dot by comparing the whole days since the stored first sign-up day with the
 * stored sign-up count. The cycle restarts from today when a day is missed, when 7 days are
 * reached, or when the clock runs backwards.
 */
using UnityEngine;
using System;
using System.Globalization;
public class RTRedDotSignUp : RTBasicRedDotController
{

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:SignUp");
		hideRedDot ();

		string firstSignTime = PlayerPrefs.GetString ("firstDaySignUpTime", "19700101");
		DateTime firstDaySignUpTime = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime();
		DateTime.TryParseExact (firstSignTime, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out firstDaySignUpTime);
		int signUpTimes = PlayerPrefs.GetInt ("signUpTimes", 0);
		DateTime currT = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime();
		TimeSpan oTs = currT.Subtract (firstDaySignUpTime);
		int actualSignUpTimes = oTs.Days;

		// Equal values mean today's sign-up is pending: a first day three days ago with 3 sign-ups
		// gives 3 == 3. A count of 0 also shows the dot and stores today as the first day.
		if (signUpTimes == 0 || actualSignUpTimes == signUpTimes) {
			
			showRedDot ();
			if (signUpTimes == 0) {
				PlayerPrefs.SetString ("firstDaySignUpTime", PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMdd"));
			}
			if (actualSignUpTimes >= 7 || actualSignUpTimes < 0) {
				PlayerPrefs.SetString ("firstDaySignUpTime", PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMdd"));
				PlayerPrefs.SetInt ("signUpTimes", 0);
			}
		} else if (actualSignUpTimes > signUpTimes) {
			showRedDot ();
			PlayerPrefs.SetString ("firstDaySignUpTime", PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMdd"));
			PlayerPrefs.SetInt ("signUpTimes", 0);
		}
	}
}
