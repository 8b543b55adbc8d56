/*
 * Picks the I2 Localization language at startup. When SDGameManager's DEBUG_CN_VERSION is on,
 * Chinese device languages or a native bridge report of "ct" select Simplified Chinese and
 * anything else selects English; when it is off, English is forced. One second later a second pass
 * reapplies the choice through the setAs methods.
 */
using UnityEngine;

public class RTSetupLanguage : MonoBehaviour
{
	/// <summary>
	/// Runs in Awake, so the language is set before any Start methods run.
	/// </summary>
	void  Awake (){
	   SetupLanguage ();
	}

		/***
			包含初始化系統語言
		***/
		public   void  SetupLanguage (){
            if(PersistentSingleton<SDGameManager>.Instance.DEBUG_CN_VERSION){
                // Country comes from the native side; a value of "ct" overrides the
                // system-language result below.
                string Country = PersistentSingleton<RONativeBridge>.Instance.CallFromUnity("systemLanguage", string.Empty);
                if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
                }else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    // Traditional Chinese systems also get the Simplified language name.
                    I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
                }
                else
                {
                    I2.Loc.LocalizationManager.CurrentLanguage = "English";
                }

                if (Country == "ct")
                {
                    I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
                }
            }


            if(!PersistentSingleton<SDGameManager>.Instance.DEBUG_CN_VERSION){
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
                Debug.Log("Current Language:"+I2.Loc.LocalizationManager.CurrentLanguage);
            }


			// updateLanguage runs one second later and reassigns the chosen language.
			Invoke("updateLanguage",1.0f);

		}

		/***
			更新一次系統語言
		***/
		public  void  updateLanguage (){
            // Maps the current name back to a setter; in the debug version a name matching none of
            // the three is left unchanged.
            if(PersistentSingleton<SDGameManager>.Instance.DEBUG_CN_VERSION){
                if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Simplified)")
                {
                    setAsCN();
                }
                else if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
                {
                    setAsCNT();
                }
                else if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
                {
                    setAsEN();
                }
            }

            if(!PersistentSingleton<SDGameManager>.Instance.DEBUG_CN_VERSION){
                setAsEN();
            }

		}
		public  void  setAsCN (){
		  I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
		  Debug.Log("Current Language:"+I2.Loc.LocalizationManager.CurrentLanguage);
		}
		public   void  setAsEN (){
		   I2.Loc.LocalizationManager.CurrentLanguage = "English";
		   Debug.Log("Current Language:"+I2.Loc.LocalizationManager.CurrentLanguage);
		}
        /// <summary>
        /// Assigns the same Simplified name as setAsCN.
        /// </summary>
        public   void  setAsCNT (){
           I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
           Debug.Log("Current Language:"+I2.Loc.LocalizationManager.CurrentLanguage);
        }
}
