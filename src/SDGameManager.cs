/*
 * Persistent singleton that holds game-wide flags and session counters, and on Start builds the
 * shared music player and ad module under itself. Awake and Start only do their setup on the
 * object that is SDGameManager.Instance, so a second copy adds no components and loads no prefabs.
 * Start must run SetupMusicSource before UpdateMusicAndSoundState, because the latter reads
 * audioManager. Volume state comes from SDDataManager's settingData, and Update keeps a running
 * play-time counter.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;


[AddComponentMenu("Game/GameManager")]
public class SDGameManager : PersistentSingleton<SDGameManager>
{
	//--------------Cheat Data--------------
	public bool isUsingPotion = false;

	/// <summary>
	/// NonSerialized keeps these flags out of scene and prefab data, so the initializer values
	/// written here are what every run starts with, whatever an Inspector shows.
	/// </summary>
	[NonSerialized]
	public bool DEBUG_DISABLE_VIP = true;

	[NonSerialized]
	public bool DEBUG_DISABLE_PURCHASE = true;

	[NonSerialized]
	public bool DEBUG_NOT_CONSUME_MP = false;

	[NonSerialized]
	public bool DEBUG_GODLIKE = false;

	[NonSerialized]
	public bool DEBUG_UNLOCK_ALL_CAREER = false;

	public int  currentLevel;
	public int  startLevel;

	public bool showEnemyState = false; //显示怪物状态

	public bool openAllBonus;
	public bool alwaysGoodEvent = false;//option上的always good

	public int battleTimes = 0;


	[NonSerialized]
	public bool DEBUG_SKIP_INTRO = false;


	[NonSerialized]
	public bool DEBUG_GP_LOGIN_BEFORE_GAME = true;

	[NonSerialized]
	public bool DEBUG_CN_VERSION = true;

	[NonSerialized]
	public bool DEBUG_SKIP_ADS_AND_PAY = false;

	[NonSerialized]
	public bool DEBUG_ENBLE_PAY = true;

	// sound clip
	public SLSoundManager audioManager;

	// android sdk
	public AndroidAdSdk androidAdSdk;

	// current team index
	public int currentHeroTeamIndex = 0;

	public SDConstants.MineType currentMineType = SDConstants.MineType.A;

	// current emploeyer index
	public int currentEmployerIndex = 0;

	public bool canRevive = true;
	public bool isGamePaused = false;
	public bool isGaming = false;
	public bool isGameFinished = false;
	public bool isBuyItemsFromStore = false;
	public bool isSellItemsFromStore = false;
	public bool isHireKnignt = false;
	public bool isSelectKnight = false;
	public SDConstants.KnightSelectType knightSelectType = SDConstants.KnightSelectType.Normal;
	public bool isFirstTimeEnterGame = false;
	public bool isFirstTimeInitAds;
	public bool isQuickSellItems = false;
	public bool isFromKnightManagerPanel = false;
	public int gameStartGoldNum = 0;
	// 记录战斗掉落的各种材料
	public int[] dropMaterials;
	public int lastMaxPassLevel = 0;
	public float goldRate = 1.0f;
	public bool isSpeed3ModeEnabled = false;
	public int freeCoinGetTimes = 0;
	public SDConstants.AdsRewardType type;
	public int rewardNum = 0;
	public bool isShowInteAds = false;

	/// <summary>
	/// base.Awake runs the PersistentSingleton setup first. The Instance check after it means only
	/// the object that is the singleton gets the I2 localization ResourceManager.
	/// </summary>
	private void  Awake()  {
		base.Awake();
		if (this == SDGameManager.Instance) {
			gameObject.AddComponent<I2.Loc.ResourceManager>();
		}
	}

	// run time
	public int deviceUseTime = 0;
	public float runTime = 0;
	public DateTime deviceStartTime;

	void Update()
	{
		// Unscaled time keeps counting while Time.timeScale is changed or zero. deviceUseTime is
		// the whole-second part, so 12.9 s gives 12.
		runTime += Time.unscaledDeltaTime;
		deviceUseTime = (int)runTime;
	}

	void Start()
	{
		// setup  music
		if (this == SDGameManager.Instance) {
			SetupMusicSource();
			SetupAdsSource();
			UpdateMusicAndSoundState();

			// do not sleep
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			PersistentSingleton<SDDataManager>.Instance.SetSubscibeState(false);

			// start CPU time
			deviceStartTime = PersistentSingleton<SDDataManager>.Instance.GetDeviceStartTime();
			// Update overwrites this from runTime on the next frame, so this reset does not
			// restart the count.
			deviceUseTime = 0;
		}
	}
	
	public void SetupMusicSource()
	{
		// The clone becomes a child of this manager. ignoreListenerVolume keeps its volume apart
		// from AudioListener.volume, which UpdateMusicAndSoundState uses for sound effects.
		Transform musicObj = Instantiate(Resources.Load<Transform>("Music/bgm")) as Transform;
		musicObj.parent = transform;
		audioManager = musicObj.GetComponent<SLSoundManager>();
		audioManager.audioSource.ignoreListenerVolume = true;
		audioManager.audioSource.loop = true;
	}

	public void SetupAdsSource()
	{
		Transform adsObj = Instantiate(Resources.Load<Transform>("Prefab/AD_SDK_MOUDULE")) as Transform;
		// Renaming drops the "(Clone)" suffix Unity adds to instantiated objects.
		adsObj.name = "AD_SDK_MOUDULE";
		adsObj.parent = transform;
		androidAdSdk = adsObj.GetComponent<AndroidAdSdk>();
	}

	public void SetupLanguage()
	{
		// With DEBUG_CN_VERSION set, any Chinese system language selects Chinese (Simplified) and
		// everything else selects English, and a native bridge reply of "ct" then forces Chinese
		// (Simplified). With the flag cleared, English is always used.
		if (DEBUG_CN_VERSION) {
			string os = PersistentSingleton<RONativeBridge>.Instance.CallFromUnity("systemLanguage", String.Empty);
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
				if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
					LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
				}
			} else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
			} else {
				LocalizationManager.CurrentLanguage = "English";
			}
			
			if (os == "ct")
			{
				LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
			}
		}
		
		if (!DEBUG_CN_VERSION) {
			LocalizationManager.CurrentLanguage = "English";
		}
	}
	
	public void UpdateMusicAndSoundState()
	{
		// Music is switched through the music AudioSource and effects through the global
		// AudioListener.volume. Because the music source ignores listener volume, muting effects
		// leaves the music playing.
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isMusicOn) {
			audioManager.audioSource.volume = 1;		
		} else {
			audioManager.audioSource.volume = 0;
		}
		
		if (PersistentSingleton<SDDataManager>.Instance.settingData.isSoundEffectOn) {
			AudioListener.volume = 1;		
		} else {
			AudioListener.volume = 0;
		}
	}

    public static string GetTranslation(string s)
    {
        // Falls back to the key itself when the term has no translation, so a missing term shows
        // as its raw key rather than as blank text.
        string resString = LocalizationManager.GetTermTranslation(s, true, 0, true, false, null, null);
        if (resString == null || resString.Length == 0)
        {
            resString = s;
        }
        return resString;
    }

    public static string T(string s)
    {
        // Same lookup and fallback as GetTranslation, under a shorter name.
        string resString = LocalizationManager.GetTermTranslation(s, true, 0, true, false, null, null);
        if (resString == null || resString.Length == 0)
        {
            resString = s;
        }
        return resString;
    }
}
