/*
 * Runs the knight hiring screen: employer slots regenerated from unlocked careers and castle
 * level, a countdown to the next free regeneration, gem-paid regenerations, and one-off rare hires
 * paid in coins or gems. The refresh stamp is kept in PlayerPrefs as a yyyyMMddHHmmss string.
 * showEmployers reads it to pick the free or paid refresh button and to seed remainT, which Update
 * counts down. Generated employers are stored through SDDataManager.setEmployer and then pushed to
 * the hireItems slots by updateEmployersState. Rare hires share the isHiring flag, play an
 * animation coroutine, then charge the currency and fill the rare hero info panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class RTHirePanel : MonoBehaviour {
	/// <summary>
	/// Refresh period in seconds used for the remaining time in showEmployers and
	/// saveCurrentRefreshTime; the elapsed-time check itself compares against
	/// SDConstants.knightsRefreshSeconds.
	/// </summary>
	public int knightRefreshDuration = 600;
	/// <summary>
	/// updateEmployersState indexes this up to SDConstants.maxHireNumPerTime, so it needs at least
	/// that many entries.
	/// </summary>
	public RTSingleHireItem[] hireItems;

	public Transform HireKnightPanel;
	public Text employersEmptyText;
	public Text cdTimeText;
	public Text mainCastleText;
	public Transform employerDetailPanel;
	public RTHeroInfo heroInfo;

	public int employeesCount;

	public Transform knightInfoPanel;

	public Transform heroesSelectPanel;
	public Transform heroDetailPanel;

	public float hireKnightLv1Prob;
	public float hireKnightLv2Prob;
	public float hireKnightLv3Prob;
	public float hireKnightLv4Prob;
	public float hireKnightLv5Prob;

	public List<int> knightLevelArr;
	public RTKnightManagePanel knightManagePanel;

	public RTLeague leaguePanel;
	public Transform selectEffect;
	public RTBasicRedDotController redDotController;
	public Text clickKnightHintText;

	public SLPlayerInfoController playerInfoController;
	/// <summary>
	/// Clearing isHiring here keeps the rare hire buttons from staying locked when a hire coroutine
	/// was stopped while the object was inactive.
	/// </summary>
	void OnEnable(){
		isHiring = false;
	}
	void Start(){
		
	}
	public void initHirePanel(){
		// A stored flag of 1 forces one regeneration and a new refresh stamp on the next open;
		// resetting it to 0 makes this fire only once.
		if (PlayerPrefs.GetInt("RefreshEmployersOnce",0) == 1) {
			refreshKnights ();
			saveCurrentRefreshTime ();
			PlayerPrefs.SetInt ("RefreshEmployersOnce", 0);
		}
		redDotController.hideRedDot ();
		PersistentSingleton<SDGameManager>.Instance.isHireKnignt = true;	
		employerDetailPanel.gameObject.SetActive(false);
		clickKnightHintText.text = SDGameManager.T ("clickKnightHintText");
		showHireProb ();
		// showEmployers sets the refresh buttons and remainT from the stored stamp;
		// updateEmployersState then draws the stored employers into the slots.
		showEmployers();
		updateEmployersState();
		initMainCastleText ();
	}
	public void initMainCastleText(){
		int mainCastleLevel = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel ();
		string showText = string.Format(SDGameManager.T("KnightsLvHintText"),mainCastleLevel);
		showText = SDGameManager.T ("KnightsLvHintText2");
		mainCastleText.text = showText;
	}
	public void showEmployers(){
		string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ().ToString ("yyyyMMddHHmmss");
		// A missing stamp defaults to 1970, so the elapsed time exceeds any refresh period and the
		// free button shows.
		string refreshTime = PlayerPrefs.GetString ("employersRefreshTime", "19700101000000");
		System.DateTime refreshDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		if (refreshTime.Length > 0) {
			// On a malformed stamp TryParseExact sets refreshDate to DateTime.MinValue, which also
			// makes the elapsed time huge and enables the free refresh.
			System.DateTime.TryParseExact (refreshTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out refreshDate);
		}
		System.DateTime currDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		System.TimeSpan ts = currDate.Subtract (refreshDate);
		if (ts.TotalSeconds >= SDConstants.knightsRefreshSeconds) {
			refreshBtnState (true);
		} else {
			refreshBtnState (false);
			// Example: with a 600 second period and 150 seconds elapsed, remainT becomes 450 and
			// Update shows 00:07:30.
			int duration = knightRefreshDuration - (int)ts.TotalSeconds;
			remainT = duration;
		}
	}

	/// <summary>
	/// Stores the current time as the new refresh stamp and restarts the countdown at
	/// SDConstants.knightsRefreshSeconds. The stored stamp must already be in yyyyMMddHHmmss form,
	/// since ParseExact throws on anything else before the new stamp is written.
	/// </summary>
	public void saveCurrentRefreshTime(){
		string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ().ToString ("yyyyMMddHHmmss");
		string refreshTime = PlayerPrefs.GetString ("employersRefreshTime", "19700101000000");
		System.DateTime refreshDate = System.DateTime.ParseExact (refreshTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
		System.DateTime currDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		System.TimeSpan ts = currDate.Subtract (refreshDate);
		int remainSeconds = (int)ts.TotalSeconds % knightRefreshDuration;
		int refreshLoopNum = (int)ts.TotalSeconds / knightRefreshDuration;
		if (remainSeconds < 0) {
			remainSeconds = 0;
		}
		int duration = knightRefreshDuration - remainSeconds;
		remainT = duration;
		System.DateTime newRefreshDate = refreshDate.AddSeconds (refreshLoopNum * knightRefreshDuration);
		PlayerPrefs.SetString("employersRefreshTime",currTime);
		remainT = SDConstants.knightsRefreshSeconds;
	}
	public void updateEmployersState(){
		// Moving the selection marker far off screen hides it until a slot is picked again.
		selectEffect.localPosition = new Vector3 (-9999, 0, 0);
		for (int i = 0; i < SDConstants.maxHireNumPerTime; i++) {
			hireItems [i].employerIndex = i;
			hireItems [i].updateEmployer ();
		}
	}
	/// <summary>
	/// Fills every slot with a new employer. Each gets a random unlocked career, experience drawn
	/// from that career's max level, a level derived from the experience, and a star count from
	/// that level and the castle level. Needs at least one unlocked career, since an empty list
	/// makes Random.Range(0, 0) return 0 and the index fail.
	/// </summary>
	public void refreshEmployers(){
		Debug.Log ("refreshEmployers");
		int starNum = 1;
		int myLevel = 1;
		int ranNum = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
		List<int> unlockedJobs =  PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
		// The debug flag replaces the unlocked list with careers 0 through 8.
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
			unlockedJobs = new List<int> ();
			for (int k = 0; k < 9; k++) {
				unlockedJobs.Add (k);
			}
		}

		int totalUnlockedJobNum = unlockedJobs.Count;
		int castleLv = PersistentSingleton<SDDataManager> .Instance.getMainCastleLevel();
		for (int i1 = 0; i1 < SDConstants.maxHireNumPerTime; i1++) {
			int myTypeId = unlockedJobs[Random.Range (0, totalUnlockedJobNum)];
			int exp = getRandomExpByLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(myTypeId));
			myLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);
			starNum = getStarNumByLevel(myLevel, castleLv);
			// The id packs the career in the hundred-thousands and the star in a 20000-wide band.
			// Career 2 with 3 stars draws 40000 to 59999, because Random.Range excludes its int
			// maximum, giving ids 240000 to 259999.
			int employerId = 100000 * myTypeId + Random.Range((starNum - 1) * 20000, starNum * 20000);
			PersistentSingleton<SDDataManager>.Instance.setEmployer(i1, employerId, starNum, exp, false);
		}
		// Pushes the newly stored employers into the visible slots.
		updateEmployersState();
	}

	/// <summary>
	/// Builds rarity weights from the castle level and passes them positionally to
	/// getRandomRarityByProb. The castle level is integer-divided by 3, so weights rise only every
	/// third level. Castle 7 gives 7/3 = 2: for level 20 or below the weights are 0.92, 0.07 and
	/// 0.01, and above level 20 they are 0.99 and 0.01, shifted one slot along.
	/// </summary>
	public int getStarNumByLevel(int level,int mainCastleLevel){
		int starNum = 1;
		if (level > 20) {
			float prob4 = 0.005f * (mainCastleLevel / 3);
			float prob3 = 1 - prob4;
			starNum = PersistentSingleton<SDDataManager> .Instance.getRandomRarityByProb (0, prob3, prob4, 0, 0);
		} else {
			float prob5 = 0.005f * (mainCastleLevel / 3);
			float prob4 = 0.05f + 0.01f * (mainCastleLevel / 3);
			float prob3 = 1 - prob5 - prob4;
			starNum = PersistentSingleton<SDDataManager> .Instance.getRandomRarityByProb (prob3, prob4, prob5, 0, 0);
		}
		return starNum;
	}
	/// <summary>
	/// Draws experience from a fixed band per career level, with Random.Range excluding its upper
	/// bound: level 1 gives 0 to 99, level 5 gives 3051 to 5949. Any level outside 1 to 5 returns
	/// 0.
	/// </summary>
	public int getRandomExpByLevel(int maxUnlockLv){
		int exp = 0;
		int defaultMaxExp = 100;
		if (maxUnlockLv == 1) {
			exp = Random.Range(0,100);
		} else if (maxUnlockLv == 2) {
			exp = Random.Range(71,325);
		} else if (maxUnlockLv == 3) {
			exp = Random.Range(596,675);
		} else if (maxUnlockLv == 4) {
			exp = Random.Range(676,3050);
		} else if (maxUnlockLv == 5) {
			exp = Random.Range(3051,5950);
		}
		return exp;
	}
	/// <summary>
	/// Reports whether a stored employer in a slot before index has this id; slots at or after
	/// index are not checked.
	/// </summary>
	public bool checkHeroIdInEmployersTeam(int index,int id){
		bool isInTeam=false;
		for (int i = 0; i < index; i++) {
			if (PersistentSingleton<SDDataManager>.Instance.getEmployer (i).employerId == id) {
				isInTeam = true;
				break;
			}
		}
		return isInTeam;
	}
	/// <summary>
	/// Fills knightLevelArr with one entry per percent of each level's probability and draws one
	/// entry at random. Levels 4 and 5 are forced to 0, so only levels 1 to 3 can come out. The
	/// debug flag skips this and returns 1 to 5 uniformly.
	/// </summary>
	public int getKnightRandomLevel(int maxLevel,int knightIndex){
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
			return Random.Range(0,5)+1;
		}
		int result = 0;
		float lv1 = getNewProb (1,maxLevel);
		float lv2 = getNewProb (2,maxLevel);
		float lv3 = getNewProb (3,maxLevel);
		float lv4 = getNewProb (4,maxLevel);
		float lv5 = getNewProb (5,maxLevel);
		lv4 = 0;lv5 = 0;
		knightLevelArr = new List<int> (100);
		// Each loop runs while i is below the probability times 100, so fractions round up.
		// Weights of 0.6, 0.3 and 0.1 give about 60, 30 and 10 entries and a 60% chance of level
		// 1. If all three are 0 the list is empty and the draw fails.
		for (int i = 0; i < lv1 * 100; i++) {
			knightLevelArr.Add(1);
		}
		for (int i = 0; i < lv2 * 100; i++) {
			knightLevelArr.Add(2);
		}
		for (int i = 0; i < lv3 * 100; i++) {
			knightLevelArr.Add(3);
		}
		for (int i = 0; i < lv4 * 100; i++) {
			knightLevelArr.Add(4);
		}
		for (int i = 0; i < lv5 * 100; i++) {
			knightLevelArr.Add(5);
		}
		result = knightLevelArr[Random.Range(0,knightLevelArr.Count)];
		return result;
	}
	public float getNewProb(int lv,int maxLevel){
		return PersistentSingleton<SDDataManager>.Instance.getKnightHireProb (lv, maxLevel);
	}
	public void showHireProb(){
		
	}
	/// <summary>
	/// The panel fades in only when it is hidden, but its RTHeroInfo is re-initialised on every
	/// call, so an already open panel is refilled.
	/// </summary>
	public void showHeroDetail(){
		if (!employerDetailPanel.gameObject.activeSelf) {
			employerDetailPanel.localScale = Vector3.one;
			PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(employerDetailPanel);
		}
		RTHeroInfo info = employerDetailPanel.GetComponent<RTHeroInfo> ();
		info.initHeroInfoPanel ();
	}
	public void closeBtnTapped(){
		// Clears the hiring mode set in initHirePanel. If the panel was reached from the knight
		// manage panel, that list is reloaded and the origin flag cleared before this panel fades
		// out.
		PersistentSingleton<SDGameManager>.Instance.isHireKnignt = false;
		if(PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel){
			knightManagePanel.knightsInit(true);
			PersistentSingleton<SDGameManager>.Instance.isFromKnightManagerPanel = false;
		}
	
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
	}
	float t = 0;
	float remainT = 0;
	void Update(){
		// A negative remainT stops the countdown. The frame that takes it to zero or below shows
		// the free button, and the next frame halts.
		if (remainT < 0) {
			return;
		}
		remainT -= Time.deltaTime;
		// remainT is cast to int before the arithmetic, so 3725.4 seconds gives h = 1, m = 2, s =
		// 5 and the text 01:02:05.
		int h = (int)remainT / 3600;
		int m = (int)remainT % 3600 / 60;
		int s = (int)remainT % 60;
		string show = (h < 10 ? "0" : string.Empty) + h + ":" + (m < 10 ? "0" : string.Empty) + m + ":" + (s < 10 ? "0" : string.Empty) + s;
		cdTimeText.text = show;
		if(remainT <= 0){
			refreshBtnState (true);
		}
	}

	public Transform freeRefreshBtn;
	public Transform adsRefreshBtn;
	public Transform nextRefreshTime;
	/// <summary>
	/// true shows only the free refresh button; false hides it and shows the paid refresh button
	/// with the countdown.
	/// </summary>
	public void refreshBtnState(bool showFreeRefreshBtn){
		if(showFreeRefreshBtn){
			freeRefreshBtn.gameObject.SetActive(true);
			adsRefreshBtn.gameObject.SetActive(false);
			nextRefreshTime.gameObject.SetActive(false);
		}else{
			freeRefreshBtn.gameObject.SetActive(false);
			adsRefreshBtn.gameObject.SetActive(true);
			nextRefreshTime.gameObject.SetActive(true);
		}
	}
	public void refreshKnights(){
		refreshEmployers();
	}
	public void freeRefreshKnightsBtnTapped(){
		// Stamping first restarts remainT; then the slots are regenerated and the paid button with
		// its countdown is shown.
		saveCurrentRefreshTime();
		refreshEmployers();
		refreshBtnState (false);
	}
	public void refreshByGemBtnTapped(){
		// A paid refresh costs 2 gems and regenerates the slots without touching the stamp or the
		// countdown. With too few gems it shows a message and opens the store.
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= 2) {	
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(-2);
			//Refresh Employers
			refreshEmployers();
		}else{
			string text = SDGameManager.T("DiamondNotEnough");
			SLPopoutController.CreatePopoutMessage(text, VIEW_ID.PopOutWindow);
			
			playerInfoController.inPurchaseStoreBtnTapped();
		}
	}
	public void knightInfoBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(knightInfoPanel);
		RTKnightHireInfo hireInfo = knightInfoPanel.GetComponent<RTKnightHireInfo>();
		hireInfo.InitKnightHireInfoPanel();
	}
	public void showHeroesSelectPanel(int index){
		// The slot index is handed to the selection panel before it builds its list and resets its
		// scroll position.
		heroesSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(heroesSelectPanel);
		SDHeroesSelect select = heroesSelectPanel.GetComponent<SDHeroesSelect>();
		select.index = index;
		select.heroesInit();
		select.resetScollViewPosition();
	}
	public Transform rareHeroInfoPanel;
	public Transform getKnightPanel;
	public Transform getKnightAnim;
	private bool isHiring = false;
	/// <summary>
	/// The daily coin hire is refused while another hire runs, when the yyyyMMdd stamp already
	/// equals today, without enough coins, or when checkIfCanHireKnight refuses. Coins are only
	/// checked here; they are taken after the coroutine's animation.
	/// </summary>
	public void getRare3StarKnightBtnTapped(){
		if (isHiring) {
			return;
		}
		string recordDate = PlayerPrefs.GetString("knightDailyRefreshTime","19700101");
		string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		if (recordDate == currTime) {
			string text = SDGameManager.T("DAILY_HIRE_DONE");
			SLPopoutController.CreatePopoutMessage(text, VIEW_ID.PopOutWindow);
			return;
		}
		if (PersistentSingleton<SDDataManager> .Instance.GetCoin () >= SDConstants.hire3StarKnightCoin) {
			if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight()){
				isHiring = true;
				StartCoroutine (IEGet3StarKnight ());
			}else{
				string text = SDGameManager.T ("GuildFull");
				SLPopoutController.CreatePopoutMessage (text, VIEW_ID.PopOutWindow);
			}
		} else {
			string text = SDGameManager.T("CoinsNotEnough");
			playerInfoController.inPurchaseStoreBtnTapped();
			SLPopoutController.CreatePopoutMessage(text,  VIEW_ID.PopOutWindow);
		}
	}
	/// <summary>
	/// Same checks as the daily hire, but paid in gems and with no daily limit.
	/// </summary>
	public void getRare345StarKnightBtnTapped(){
		if (isHiring) {
			return;
		}
		if (PersistentSingleton<SDDataManager> .Instance.GetGem () >= SDConstants.hire4_5StarKnightGem) {
			if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight()){
				isHiring = true;
				StartCoroutine (IEGet345StarKnight ());
			}else{
				string text = SDGameManager.T ("GuildFull");
				SLPopoutController.CreatePopoutMessage (text, VIEW_ID.PopOutWindow);
			}
		} else {
			string text = SDGameManager.T("DiamondNotEnough");
			playerInfoController.inPurchaseStoreBtnTapped();
			
			SLPopoutController.CreatePopoutMessage(text,  VIEW_ID.PopOutWindow);
		}
	}
	public void getRare5StarKnightBtnTapped(){
		if (isHiring) {
			return;
		}
		if (PersistentSingleton<SDDataManager> .Instance.GetGem () >= SDConstants.hire5StarKnightGem) {
			if(PersistentSingleton<SDDataManager>.Instance.checkIfCanHireKnight()){
				isHiring = true;
				StartCoroutine (IEGet5StarKnight ());
			}else{
				string text = SDGameManager.T ("GuildFull");
				SLPopoutController.CreatePopoutMessage (text, VIEW_ID.PopOutWindow);
			}
		} else {
			string text = SDGameManager.T("DiamondNotEnough");
			playerInfoController.inPurchaseStoreBtnTapped();
			
			SLPopoutController.CreatePopoutMessage(text,  VIEW_ID.PopOutWindow);
		}
	}
	/// <summary>
	/// Rolls one rare knight and loads it into the rare hero info panel's RTHeroInfo instead of an
	/// employer slot. Rarity 5 always gives 5 stars; 3 and every other value use fixed weights
	/// passed positionally to getRandomRarityByProb. The star count is also written as the hero
	/// level, and the experience comes from the career's max level, independent of the star roll.
	/// </summary>
	public void getRandomRareKnight(int rarity){
		int ranNum = PersistentSingleton<SDDataManager>.Instance.getInteger(PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("MMddHHmmss"));
		List<int> unlockedJobs =  PersistentSingleton<SDDataManager>.Instance.getUnlockedCareers();
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_UNLOCK_ALL_CAREER) {
			unlockedJobs = new List<int> ();
			for (int k = 0; k < 9; k++) {
				unlockedJobs.Add (k);
			}
		}

		int totalUnlockedJobNum = unlockedJobs.Count;
		//1.1 generate type
		int myTypeId = unlockedJobs[Random.Range (0, totalUnlockedJobNum)];
		//1.2
		List<Dictionary<string, string>> currentData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knight"+myTypeId);
		List<int> willShowHero = new List<int> ();
		int starN = 3;
		if(rarity == 3){	
			starN = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb (	0, 0.95f, 0.025f, 0.005f, 0.01f);			
		}else if(rarity == 5){
			starN = 5;
		}else{			
			starN = PersistentSingleton<SDDataManager>.Instance.getRandomRarityByProb (	0, 0, 0.9f, 0.075f, 0.025f);
			
		}
		// Uses the same id packing as refreshEmployers: career 4 at 5 stars gives 400000 plus
		// 80000 to 99999.
		int employerId = myTypeId * 100000 + Random.Range(20000 * (starN-1),20000*starN);
		int exp = getRandomExpByLevel(PersistentSingleton<SDDataManager>.Instance.getMaxCareerLv(myTypeId));
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo> ();
		info.currentSelectHeroId = employerId;
		info.currentSelectHeroExp = exp;
		info.currentSelectHeroLv = starN;
		info.initHeroInfoPanel ();
	}
	/// <summary>
	/// Plays the hire animation for 2.1 seconds, fades it out over 0.3 seconds, then takes the
	/// coins, rolls the knight and passes it to RTHeroInfo.getRareKnigts. Last, it greys out the
	/// daily button.
	/// </summary>
	public IEnumerator IEGet3StarKnight(){
		getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound (SDConstants.SDFX.SELECT);

		yield return new WaitForSeconds (2.1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
		yield return new WaitForSeconds (0.3f);
		PersistentSingleton<SDDataManager> .Instance.ChangeCoin (- SDConstants.hire3StarKnightCoin);
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		getRandomRareKnight (3);
		string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		// The daily stamp is written only after payment; isHiring blocks a second tap meanwhile.
		PlayerPrefs.SetString("knightDailyRefreshTime",currTime);
		isHiring = false;
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo> ();
		info.initHeroInfoPanel ();
		info.getRareKnigts ();
		refreshDailyHireBtn ();
	}
	/// <summary>
	/// Runs the same sequence paid in gems, but isHiring is cleared before the roll and no daily
	/// stamp is written.
	/// </summary>
	public IEnumerator IEGet345StarKnight(){
		getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound (SDConstants.SDFX.SELECT);
		yield return new WaitForSeconds (2.1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
		yield return new WaitForSeconds (0.3f);
		PersistentSingleton<SDDataManager> .Instance.ChangeGem (- SDConstants.hire4_5StarKnightGem);
		isHiring = false;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		getRandomRareKnight (4);
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo> ();
		info.initHeroInfoPanel ();
		info.getRareKnigts ();
	}
	/// <summary>
	/// Same as IEGet345StarKnight, with the 5 star gem price and a guaranteed 5 star roll.
	/// </summary>
	public IEnumerator IEGet5StarKnight(){
		getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound (SDConstants.SDFX.SELECT);
		yield return new WaitForSeconds (2.1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
		yield return new WaitForSeconds (0.3f);
		PersistentSingleton<SDDataManager> .Instance.ChangeGem (- SDConstants.hire5StarKnightGem);
		isHiring = false;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		getRandomRareKnight (5);
		RTHeroInfo info = rareHeroInfoPanel.GetComponent<RTHeroInfo> ();
		info.initHeroInfoPanel ();
		info.getRareKnigts ();
	}
	public void showRareKnightHirePanel(){
		getKnightPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightPanel);
		// Sets the daily button's look from the stored stamp each time the panel opens.
		refreshDailyHireBtn ();
	}
	public _2dxFX_GrayScale grayScale;
	public Text dailyHirePrice;
	/// <summary>
	/// Greys the daily hire button and its price text when the stored stamp equals today's yyyyMMdd
	/// date, and restores them otherwise. The price shown is a fixed literal.
	/// </summary>
	public void refreshDailyHireBtn(){
		string recordDate = PlayerPrefs.GetString("knightDailyRefreshTime","19700101");
		string currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMdd");
		if(recordDate == currTime){
			grayScale.enabled = true;
			dailyHirePrice.text = "<color=#C9C9C9>① 10000</color>";
		}else{
			grayScale.enabled = false;
			dailyHirePrice.text = "<color=#FFFFFF>①</color> 10000";
		}
	}
	public void closeRareKnightHirePanel(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightPanel);
	}
	
}
