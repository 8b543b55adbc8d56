/*
 * Runs the settings panel. initSettingPanel sets the music and sound icon tints, the back-home
 * button, the kingdom name with its generation suffix, and the version text. The button handlers
 * either flip a setting or show and hide sub-panels. The music and sound flags live in
 * SDDataManager's settingData; after each toggle, refreshMusicState updates both icons and
 * SDGameManager's audio. Opening the intro panel sets SDGameManager.isGamePaused, and closing
 * either panel clears it.
 */
using UnityEngine;
using SL.SimpleDefense;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using I2.Loc;

using System;

public class RTSettingPanel : MonoBehaviour {
	
	public Image musicImage;
	public Image soundImage;
	public Transform backHomeBtn;
	public Text playerInfoText;
	public Text playerInfoText2;
	public Transform introPanel;
	public Text kingdomNamePart1;
	public Text kingdomNamePart2;

	public Transform playerInfoPanel;
	public Text kingdomNameInfo1;
	public Text kingdomNameInfo2;
	public Text GameCenterIDText;
	public Text VersionText;


	void Start () {
		
	}

	public void initSettingPanel()
	{
		refreshMusicState();
		refreshBackHomeState();
		refreshKindomName();
		refreshGameCenterID();
		refreshKindomName();
		refreshVersionText();
		
	}

	public void refreshVersionText()
	{
		if(VersionText!=null)
		{
			VersionText.text = SDGameManager.T("VERSION_FAQ_TEXT") ;
		}
	}

	public void refreshGameCenterID()
	{
	}

	/// <summary>
	/// Writes only when kingdomNamePart1 is assigned, and kingdomNamePart2 is set inside the same
	/// check, so both are expected together. A dimension of 0 shows no suffix. Any other value
	/// shows the spelled number followed by the localized "Generation" text.
	/// </summary>
	public void refreshKindomName()
	{
		if(kingdomNamePart1!=null)
		{
			kingdomNamePart1.text =  PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName ;
			int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();

			if(dimension == 0)
			{
				kingdomNamePart2.text = string.Empty;
			}
			else
			{
				kingdomNamePart2.text =  getKindomDimension(dimension) + SDGameManager.T("Generation");
			}
		}
	}

	/// <summary>
	/// Calls getKindomDimension for 0 to 1000 inclusive so each spelling reaches the debug log. In
	/// English that method returns before it logs, so nothing is logged.
	/// </summary>
	public void testKingdomName()
	{
		for(int i=0; i<1001;i++)
		{
			getKindomDimension(i);
		}
		
	}

	/// <summary>
	/// Spells a generation number. In English it returns the digits plus a trailing space, so 7
	/// gives "7 ". Otherwise 1000 and above stay as digits. Below 1000 it builds hundreds, tens and
	/// units from getChar plus the hundred and ten characters, and inserts the zero character when
	/// the tens digit is 0 but the units digit is not. Traces: 105 gives 一百零五, 110 gives 一百一十, 100
	/// gives 一百, 23 gives 二十三, 7 gives 七.
	/// </summary>
	public string getKindomDimension(int dimension)
	{
		int theNum = dimension ;
		string numString = string.Empty;

		if(LocalizationManager.CurrentLanguage == "English")
		{
			return dimension +" " ;
		}

		if( theNum >= 1000)
		{
			numString = string.Empty + theNum;
		}
		else
		{
			if( theNum >= 100)
			{
				numString += getChar(theNum /100 )  + "百";
			}
			
			if( theNum >= 10)
			{
				int tenliege = (theNum %100)/10;
				int gege = (theNum  %10);
				
				if(tenliege == 0)
				{
					if(gege!= 0)
					{
						numString+= getChar(tenliege);
					}
				}
				else
				{
					numString += getChar(  tenliege )  + "十";
				}
				
				if(gege!= 0)
				{
					numString+=   getChar(gege)+string.Empty ;
				}
			}
			else
			{
				numString += getChar(theNum);
			}
		}
		
		// The logged text adds 世 after the number, but the returned string does not include it.
		Debug.Log(theNum+":"+numString+ "世");
		return     numString;

	}

	/// <summary>
	/// Maps one digit from 0 to 9 to its Chinese numeral character. Any other value returns an
	/// empty string.
	/// </summary>
	public string getChar(int i)
	{
		string res = string.Empty;
		if(i == 0)
		{
			res = "零";
		}
		
		if(i == 1)
		{
			res = "一";
		}
		if(i == 2)
		{
			res = "二";
		}
		if(i == 3)
		{
			res = "三";
		}
		if(i == 4)
		{
			res = "四";
		}
		if(i == 5)
		{
			res = "五";
		}
		if(i == 6)
		{
			res = "六";
		}
		if(i == 7)
		{
			res = "七";
		}
		if(i == 8)
		{
			res = "八";
		}
		if(i == 9)
		{
			res = "九";
		}
		
		return res;
	}

	public void showPlayerInfoPanel()
	{
		playerInfoPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(playerInfoPanel);
		refreshPlayerInfoText();
	}

	public void hidePlayerInfoPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(playerInfoPanel);
	}

	/// <summary>
	/// Round-trips a fixed byte array through UTF-8, through a dash-separated hex string parsed
	/// back in base 16, and through Base64. The results stay in locals.
	/// </summary>
	public void testBytesToString()
	{
		byte[] bytes = new []{ (byte)130, (byte)200, (byte)234,(byte)23};

		string str = System.Text.Encoding.UTF8.GetString(bytes);

		byte[] bytesAgain = System.Text.Encoding.UTF8.GetBytes(str); 

        string hex = BitConverter.ToString(bytes);

		string[] newStr = hex.Split(new char[]{'-'}) ;
		
		byte[] raw = new byte[newStr.Length];

		for ( int i = 0; i < newStr.Length; i++ )
		{
			raw[i] = Convert.ToByte ( newStr[i], 16);
		}

		string base64 = System.Convert.ToBase64String(bytes);
		byte[] newBytes = Convert.FromBase64String(base64);
	}

	public void refreshPlayerInfoText()
	{
		// Divides the online time by 60 into minutes and rounds to two decimals. For example, 125
		// becomes 2.0833, then 208.33 rounds to 208, giving 2.08.
		float onlineTimeMinutes = PersistentSingleton<SDDataManager>.Instance.GetPlayerOnlineTime() /60f;

		float newTime = Mathf.Round (onlineTimeMinutes * 100) / 100;

		// Labels go to one Text and values to the other, one line each in the same order, so the
		// three label lines must stay aligned with the three value lines.
		playerInfoText.text = SDGameManager.T("PlayerGameTime") +"：\n";
		playerInfoText.text += SDGameManager.T("PlayerBattleTimes") +"：\n";
		playerInfoText.text += SDGameManager.T("PlayerMaxPassLevel") +"：\n";
		
		playerInfoText2.text = newTime +SDGameManager.T("MINUTE") +"\n";
		// The battle count is read straight from the PlayerPrefs key battleTimes and defaults to
		// 0.
		playerInfoText2.text += PlayerPrefs.GetInt("battleTimes",0) +"\n";
		playerInfoText2.text += PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel()+"\n";

		kingdomNameInfo1.text =  PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName ;
		
		int dimension =  PersistentSingleton<SDDataManager>.Instance.GetDimension();
		
		if(dimension == 0)
		{
			kingdomNameInfo2.text = string.Empty;
		}
		else
		{
			kingdomNameInfo2.text =  getKindomDimension(dimension) + SDGameManager.T("Generation");
		}

	}

	/// <summary>
	/// The back-home button is shown only when the active scene is named GameScene.
	/// </summary>
	public void refreshBackHomeState()
	{
		string sceneName = SceneManager.GetActiveScene().name;
		
		Debug.Log("Current Scene Name:" + sceneName);
		
		
		if(sceneName == "GameScene")
		{
			backHomeBtn.gameObject.SetActive(true);
		}
		else
		{
			backHomeBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Flips isMusicOn. soundEffectBtnTapped does the same for isSoundEffectOn. Both then call
	/// refreshMusicState, which redraws both icons.
	/// </summary>
	public void musicBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn == true)
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn = false;
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn = true;
		}
		refreshMusicState();
	}

	public void soundEffectBtnTapped()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn == true)
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn = false;
		}
		else
		{
			PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn = true;
		}
		refreshMusicState();
	}

	public void backHomeBtnTapped()
	{
		// Asks for confirmation first and does nothing on cancel. Only on OnConfirm does it load
		// HomeScene, set goldRate back to 1, turn isSpeed3ModeEnabled off and set isShowInteAds to
		// true.
		SLPopoutController.CreatePopoutAlert(string.Empty,  SDGameManager.T("BACK_HOME_HINT"), 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,(c, d) => {
			if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
			{
				SLLoadingSceneController.loadingScenePreAnimationName = string.Empty; 
				SLLoadingSceneController.LoadScene("HomeScene");

				PersistentSingleton<SDGameManager>.Instance.goldRate = 1f;
				PersistentSingleton<SDGameManager>.Instance.isSpeed3ModeEnabled = false;

				PersistentSingleton<SDGameManager>.Instance.isShowInteAds = true ;

			}
		}, "con");
	}

	/// <summary>
	/// An off state is drawn at alpha 125 of 255, about half transparent, and an on state is opaque
	/// white. After tinting, SDGameManager applies both flags to the audio.
	/// </summary>
	public void refreshMusicState()
	{
		if(PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn)
		{
			musicImage.color = Color.white;
		}
		else
		{
			musicImage.color = new Color32(255,255,255,125);
		}


		if(PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn)
		{
			soundImage.color = Color.white;
		}
		else
		{
			soundImage.color =new Color32(255,255,255,125);
		}

		PersistentSingleton<SDGameManager>.Instance.UpdateMusicAndSoundState();
	}

	/// <summary>
	/// Fades this panel out and the intro in, and pauses the game. introCloseBtnTapped only fades
	/// the intro out and unpauses.
	/// </summary>
	public void introBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
		
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(introPanel);
		
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = true;
	}

	public void introCloseBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(introPanel);
		
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<SDGameManager>.Instance.isGamePaused = false;
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);

	}
}
