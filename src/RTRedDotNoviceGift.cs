/*
 * Runs three novice gift tiers in order, unlocked when the highest passed level exceeds 15, 30 and
 * 50. A tier that has not yet been shown records its start time once unlocked and shows the dot. A
 * shown but unfinished tier keeps the dot until one whole day has passed; it is then marked
 * finished and the next tier is checked. The first tier that shows the dot ends the check.
 */
using UnityEngine;
using System;
using System.Globalization;
public class RTRedDotNoviceGift : RTBasicRedDotController
{

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:NewbiePackage");
		hideRedDot ();

		int maxPassLevel = PersistentSingleton<SDDataManager> .Instance .GetMaxPassLevel ();

		// A tier that is still locked falls through to the next tier, whose higher threshold is
		// then also unmet.
		if (PlayerPrefs.GetInt ("NoviceGift1Showed", 0) == 0) {
			
			if (maxPassLevel > 15) {
				// Shown is set before the start time is stored, so this branch runs once and later
				// calls take the finish branch.
				PlayerPrefs.SetInt ("NoviceGift1Showed", 1);
				string curr_time_str = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString ("NoviceGift1StartTTime", curr_time_str);
				showRedDot ();
				return;
			}
		} else if (PlayerPrefs.GetInt ("NoviceGift1Finish", 0) == 0) {
			
			DateTime curr_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime();
			DateTime start_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			string recordTStr = PlayerPrefs.GetString ("NoviceGift1StartTTime", "19700101000000");
			// TryParseExact overwrites start_time even when parsing fails, setting it to
			// DateTime.MinValue, so a missing or bad record counts as long expired.
			DateTime.TryParseExact (recordTStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out start_time);
			TimeSpan oTs = curr_time.Subtract (start_time);
			// Days counts whole days only, so 23 hours elapsed gives 0 and keeps the dot on.
			int leftDays = oTs.Days;
			if (leftDays >= 1) {
				// Finishing does not return, so the dot can still come from a later tier in this
				// call.
				PlayerPrefs.SetInt ("NoviceGift1Finish", 1);
			} else {
				showRedDot ();
				return;
			}
		}


		if (PlayerPrefs.GetInt ("NoviceGift2Showed", 0) == 0) {

			if (maxPassLevel > 30) {
				PlayerPrefs.SetInt ("NoviceGift2Showed", 1);
				string curr_time_str = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString ("NoviceGift2StartTTime", curr_time_str);
				showRedDot ();
				return;
			}
		} else if (PlayerPrefs.GetInt ("NoviceGift2Finish", 0) == 0) {

			DateTime curr_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime();
			DateTime start_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			string recordTStr = PlayerPrefs.GetString ("NoviceGift2StartTTime", "19700101000000");
			DateTime.TryParseExact (recordTStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out start_time);
			TimeSpan oTs = curr_time.Subtract (start_time);
			int leftDays = oTs.Days;
			if (leftDays >= 1) {
				PlayerPrefs.SetInt ("NoviceGift2Finish", 1);
			} else {
				showRedDot ();
				return;
			}
		}

		if (PlayerPrefs.GetInt ("NoviceGift3Showed", 0) == 0) {

			if (maxPassLevel > 50) {
				PlayerPrefs.SetInt ("NoviceGift3Showed", 1);
				string curr_time_str = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString ("NoviceGift3StartTTime", curr_time_str);
				showRedDot ();
				return;
			}
		} else if (PlayerPrefs.GetInt ("NoviceGift3Finish", 0) == 0) {

			DateTime curr_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime();
			DateTime start_time = PersistentSingleton<SDDataManager> .Instance.getMyCurrTime ();
			string recordTStr = PlayerPrefs.GetString ("NoviceGift3StartTTime", "19700101000000");
			DateTime.TryParseExact (recordTStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out start_time);
			TimeSpan oTs = curr_time.Subtract (start_time);
			int leftDays = oTs.Days;
			if (leftDays >= 1) {
				PlayerPrefs.SetInt ("NoviceGift3Finish", 1);
			} else {
				showRedDot ();
				return;
			}
		}
	}
}
