/*
 * Shows the store dot on any day other than the stored goods refresh day, provided at least one of
 * the unequipped armor, handheld or stone counts is below its maximum.
 */
using UnityEngine;

public class RTRedDotStore : RTBasicRedDotController
{

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:Store");
		hideRedDot ();

		bool hasMaxArmors = PersistentSingleton<SDDataManager> .Instance .checkArmorUnequipedUpToMaxNum (false);
		bool hasMaxHandHelds = PersistentSingleton<SDDataManager> .Instance .checkHandheldUnequipedUpToMaxNum (false);
		bool hasMaxStone = PersistentSingleton<SDDataManager> .Instance .checkStoneUnequipedUpToMaxNum (false);

		if (checkLastGetEquipTime ()) {
			if (!hasMaxArmors || !hasMaxHandHelds || !hasMaxStone ) {
				showRedDot ();
			}
		}
	
	}

	public bool checkLastGetEquipTime(){
		bool res = false;
		string str = PlayerPrefs.GetString ("randomGoodsRefreshTime", "19700101");
		string curr_datetime_data = PersistentSingleton<SDDataManager> .Instance .getMyCurrTime() .ToString ("yyyyMMdd");

		// Day strings are compared only for inequality, so any other day, earlier ones included,
		// counts.
		if (str != curr_datetime_data) {
			res = true;
		}

		return res;
	}
}
