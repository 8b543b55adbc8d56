/*
 * Runs the start screen: on load it picks the localized logo, asks for a kingdom name if none is
 * saved, activates Google Play, starts analytics and switches the music. The start button then
 * leads to HomeScene or to the "new" scene. startBtnTapped is gated by the saved name, by the
 * loading spinner and, under the debug flag, by the Google Play support flag. The spinner blocks
 * taps for 1.5 seconds each time the button is shown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using GooglePlayGames;


public class RTStartScene : MonoBehaviour
{   
	public Transform kingdomNamePanel;

	public Text kingdomName;

	public Text kingdomNameHint;

	public InputField inputField;

	public Image logoImg;

	public Sprite[] logoSps;





	void Start () 
	{

		refreshLogo();

		loginGp();

		// With the debug flag on, analytics start only in startBtnTapped, after the Google Play
		// check passes.
		if(!SDGameManager.Instance.DEBUG_GP_LOGIN_BEFORE_GAME){
			StartUmengAnalytics();
		}

	 	PersistentSingleton<SDGameManager>.Instance.audioManager.ChangeMusicTo("musicMapScene");


	}

	public void refreshLogo()
	{
		// English shows logoSps[1]; every other language shows logoSps[0].
		if (I2.Loc.LocalizationManager.CurrentLanguage == "English") {
			
			logoImg.sprite=logoSps[1];
		}else{
			logoImg.sprite=logoSps[0];
		}

		kingdomNamePanel.gameObject.SetActive(false);
		if(checkKindomNameExist()==false){
			kingdomNamePanel.gameObject.SetActive(true);
			kingdomNameHint.gameObject.SetActive(false);
		}else{
			ShowButtonStart();

		}
	}

	public void StartUmengAnalytics()
	{
		string umengkey=string.Empty;

		umengkey="YOUR_UMENG_APP_KEY";
		
		Umeng.Analytics.StartWithAppKeyAndChannelId(umengkey,"Android");
	}

	//按开始按钮
	public void startBtnTapped()
	{

		// The spinner is visible only during IEShowButtonStart's 1.5-second wait, so taps in that
		// window are dropped.
		if(buttonStartLoading.gameObject.active){
			//转圈的时候不让按
			return;
		}

		SDGameManager.Instance.audioManager.playStartButtonEffect();


		// Without a saved kingdom name the name panel is still up, so the tap does nothing.
		if(checkKindomNameExist()==false){
		
			return;
		}


		if(SDGameManager.Instance.DEBUG_GP_LOGIN_BEFORE_GAME){
			
			//提示没gp
			if(!checkSupportGPService()){
				SLPopoutController.CreatePopoutAlert(string.Empty, 
				                                     SDGameManager.T("LOGIN_GP_BEFORE_GAME"), 
				                                     901,
				                                     true, 
				                                     SLPopoutController.PopoutWindowAlertType.ConfrimMessage,
				                                     delegate(SLPopoutController controller, SLPopoutController.PopoutWindowAlertActionType type) {
					// Confirming the alert retries loginGp; the tap itself stops here, and the
					// player must press start again.
					if(type==SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
					{
						loginGp();
					}
				}, 
				                                     string.Empty);
				return;
			}
			StartUmengAnalytics();
		}

		SLLoadingSceneController.loadingScenePreAnimationName=string.Empty;
		
		// A stored 1 goes straight to HomeScene; 0 or an unset key goes to the "new" scene.
		int openSceneAnimPlayed=PlayerPrefs.GetInt("openSceneAnimPlayed",0)	;
		if(openSceneAnimPlayed==1){
			//全局初始化之前播放过动画
			SLLoadingSceneController.LoadScene("HomeScene");
		}else{
			//全局初始化之前没播放过尖顶动画
			SLLoadingSceneController.LoadScene("new");
		}

	}

	public bool isDeviceSupportGooglePlay=false;
	//检查游戏是否支持gp的gamecenter功能
	public bool checkSupportGPService()
	{
		// Returns the field as stored; it starts false.
		return isDeviceSupportGooglePlay;
	}

	private AndroidJavaObject m_ANObj;

	
	public void loginGp()
	{
		Debug.Log ("Robin GooglePlayGames Active");
		//gp构造函数
		PlayGamesPlatform.Activate();
		
		Debug.Log ("Home Robin loginGp..........");
		// The Java method checkGoogleSupport is called on the current Android activity only when
		// InitGP could fetch that activity.
		if(InitGP())
		{
			m_ANObj.Call("checkGoogleSupport");

		}

		
		
	}

	private bool InitGP()
	{
		// The activity is cached in m_ANObj, so the lookup runs only while it is null; any
		// exception during the lookup makes this return false.
		if (m_ANObj == null) {
			try {
				Debug.Log ("Robin Init GP......");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				m_ANObj = jc.GetStatic<AndroidJavaObject> ("currentActivity");

			} catch {
				Debug.Log ("Robin Init GP Fail");
				return false;
			}
		}
		
		if (m_ANObj == null) {
			Debug.Log ("Robin Init GP Not Found");
			return false;
		}
		return true;
	}
	

	
	private void HandleAction(bool success)
	{
		if (success) {
			Debug.Log ("Robin Google Play Login Success.");
		}
	}


	public bool checkGPLogin()
	{
		return Social.localUser.authenticated;
	}

	public bool checkKindomNameExist()
	{
		bool isNameExist=true;
		Debug.Log("checkKindomNameExist:"+PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName);
		// Only an exact empty string counts as a missing name.
		if(PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName==string.Empty){
			isNameExist=false;
		}
		return isNameExist;
	}

	//点击随机一个名字
	public void getRandomNameBtnTapped()
	{
		inputField.text=getRandomNamePart1()+getRandomNamePart2();
	}

	public string getRandomNamePart1()
	{
		string namePart1=string.Empty;
		string[]nameEnglish=new string[]{
			"William","Henry","Stephen","Richard","John",
			"Edward","Mary","Elizabeth","James","Ann","George",
			"Victoria","Anna","Alice","Katherine","Maria","Melody"
		};
		string[]nameChinese=new string[]{
			"亚历山大",
			"威廉","亨利","斯蒂芬","理查","约翰",
			"爱德华","玛丽","伊丽莎白","詹姆士","安妮","乔治",
			"维多利亚","路易","安娜","爱丽丝","凯特琳","玛丽亚" };


		if(I2.Loc.LocalizationManager.CurrentLanguage=="English"){
			
			// Random.Range with ints excludes the upper bound, so every array index can be picked
			// and none out of range.
			namePart1=nameEnglish[UnityEngine.Random.Range(0,nameEnglish.Length)];
		}else{
			namePart1=nameChinese[UnityEngine.Random.Range(0,nameChinese.Length)];
		}

		return namePart1;
	
	}


	public string getRandomNamePart2()
	{
		string namePart2=string.Empty;
		return namePart2;
	 
	}

	//保存国家名
	public void confirmNameBtnTapped()
	{
		// An empty name shows the hint and leaves the panel open.
		if(kingdomName.text==string.Empty){
		
			kingdomNameHint.gameObject.SetActive(true);
			return;
		}
		kingdomNameHint.gameObject.SetActive(false);


		PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName=kingdomName.text;
		// Saved at once so checkKindomNameExist finds the name on later launches.
		GameDataEditor.GDEDataManager.Save();

		Debug.Log("saveName:"+PersistentSingleton<SDDataManager>.Instance.playerData.kingdomName);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(kingdomNamePanel);

		ShowButtonStart();
	}
	public Transform buttonStart;
	public Transform buttonStartText;

	public Transform buttonStartLoading;
	public void ShowButtonStart()
	{
		StartCoroutine(IEShowButtonStart());
	}

	public IEnumerator IEShowButtonStart()
	{
		buttonStartText.gameObject.SetActive(false);
		buttonStartLoading.gameObject.SetActive(true);
		// The 5-second, 720-degree spin is cut off when the spinner is hidden after 1.5 seconds.
		buttonStartLoading.DORotate(new Vector3(0,0,720),5F,RotateMode.FastBeyond360);
		
		yield return new WaitForSeconds(1.5F);
		
		buttonStartText.gameObject.SetActive(true);
		buttonStartLoading.gameObject.SetActive(false);
		
		
	}


}
