/*
 * Holds the player's saved game state in one persistent singleton and wraps reads and writes of
 * it: currency, heroes and their teams, equipment stacks, buildings, missions, potions and
 * materials. Awake initialises the GDE data set, and SetupDatas builds the GDE wrapper objects and
 * seeds defaults for a fresh save. Start repeats SetupDatas and then begins a coroutine that
 * preloads the CSV tables under Resources/Data. Static tables are read through ReadFromCSV and
 * ReadAnimFromCSV, which cache known file names in the dataListResult fields, and most game-rule
 * lookups scan those tables row by row. Hero stats are not stored but regenerated on demand by
 * GetHeroDataByID from a seeded random per hero id, and fight force is recomputed through the
 * shared _hero component. Many methods reach this object again through
 * PersistentSingleton<SDDataManager>.Instance, so they assume this object is that instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using System.Text;
using I2.Loc;
using DG.Tweening;

/// <summary>
/// Persistent singleton that owns the playerData GDE object and the three dispatch team objects.
/// The public methods below change those objects in place, and only some of them call a Set_ method
/// to mark a whole list for saving. In-place edits to fields of list items are not followed by a
/// Set_ call.
/// </summary>
public class SDDataManager : PersistentSingleton<SDDataManager> {

	// used in game
	public GameDataEditor.GDEPlayerData playerData;
	/// <summary>
	/// Created in SetupDatas from the "settings" entry; SetSubscibeState clears its
	/// isSpeed3ModeEnabled flag when a subscription ends.
	/// </summary>
	public GameDataEditor.GDESettingData settingData;

	/// <summary>
	/// Dispatch teams for the three mines. Each holds three knight hashcode slots, where 0 marks an
	/// empty slot. Which team addToDispatchTeam writes depends on SDGameManager.currentMineType.
	/// </summary>
	public GDEWoodTeamData woodTeam;
	public GDEStoneTeamData stoneTeam;
	public GDECopperTeamData copperTeam;

	/// <summary>
	/// Stat calculator component, added to this GameObject on first use by
	/// getHeroWithEquipFightForce or addHeroReborn. Each of those calls reinitialises it, so its
	/// values reflect whichever hero was computed last.
	/// </summary>
	public SDBasicProperty _hero;

	/// <summary>
	/// Plain result type filled by GetHeroDataByID. Every field defaults to 1 and name to "NoMan".
	/// GetHeroDataByID overwrites def, starNum, isMale, heroid, name and canEquipTwoStones. For
	/// careers 0 to 8 the career branch overwrites the remaining stats, so the defaults survive
	/// only for an id whose career matches no branch.
	/// </summary>
	public class ROHeroData{
		public int starNum = 1;
		public int hp = 1 ;
		public int str = 1;
		public int def = 1;
		public int speed = 1;
		public int cri = 1;
		public int criDmg = 1;
		public int dodge = 1;
		public int dmgReduction = 1;
		public int dmgReflection = 1;
		public int goldRate = 1;
		public int mgDamage = 1;
		public int mgRate = 1;
		public int mp = 1;
		public int hpRegenPerTurn = 1;
		public int heroid;
		public bool canEquipTwoStones;
		public string name = "NoMan";
		public bool isMale = false;
	}

	/// <summary>
	/// Cache slots for ReadFromCSV, one per known file name in the order tested there: slot 1 is
	/// achievement and slot 17 is target. Slot 18 holds enemyAnim. A null slot means the file is
	/// not loaded yet, and the first request fills it.
	/// </summary>
	List<Dictionary<string, string>> dataListResult1 = null;
	List<Dictionary<string, string>> dataListResult2 = null;
	List<Dictionary<string, string>> dataListResult3 = null;
	List<Dictionary<string, string>> dataListResult4 = null;
	List<Dictionary<string, string>> dataListResult5 = null;
	List<Dictionary<string, string>> dataListResult6 = null;
	List<Dictionary<string, string>> dataListResult7 = null;
	List<Dictionary<string, string>> dataListResult8 = null;
	List<Dictionary<string, string>> dataListResult9 = null;
	List<Dictionary<string, string>> dataListResult10 = null;
	List<Dictionary<string, string>> dataListResult11 = null;
	List<Dictionary<string, string>> dataListResult12 = null;
	List<Dictionary<string, string>> dataListResult13 = null;
	List<Dictionary<string, string>> dataListResult14 = null;
	List<Dictionary<string, string>> dataListResult15 = null;
	List<Dictionary<string, string>> dataListResult16 = null;
	List<Dictionary<string, string>> dataListResult17 = null;
	List<Dictionary<string, string>> dataListResult18 = null;

	/// <summary>
	/// Slots 20 to 28 hold knightAnim0 to knightAnim8. They are filled by ReadAnimFromCSV or by the
	/// preload coroutine; there is no slot 19.
	/// </summary>
	List<Dictionary<string, string>> dataListResult20 = null;
	List<Dictionary<string, string>> dataListResult21 = null;
	List<Dictionary<string, string>> dataListResult22 = null;
	List<Dictionary<string, string>> dataListResult23 = null;
	List<Dictionary<string, string>> dataListResult24 = null;
	List<Dictionary<string, string>> dataListResult25 = null;
	List<Dictionary<string, string>> dataListResult26 = null;
	List<Dictionary<string, string>> dataListResult27 = null;
	List<Dictionary<string, string>> dataListResult28 = null;

	/// <summary>
	/// Name tables used by GetHeroDataByID. They are filled through ReadFromCSV, so they end up
	/// holding the same list instances as the femaleNames and maleNames cache slots.
	/// </summary>
	List<Dictionary<string, string>> femaleNamesDatas = null;
	List<Dictionary<string, string>> maleNamesDatas = null;


	// Use this for initialization
	void Start () {
		// Runs the setup a second time after Awake, then starts the staged CSV preload. The
		// seeding steps inside SetupDatas test for empty or unset state first, so the repeat
		// rebuilds the wrapper objects without reseeding a save that is already filled.
		SetupDatas ();
		StartCoroutine(IELoadFileAsynchronously());
	}
	
	/// <summary>
	/// Unity calls Awake before Start, so the GDE data set is initialised and seeded before the
	/// preload coroutine begins.
	/// </summary>
	void Awake() {
		base.Awake();
		// When base.Awake leaves another object as Instance, this copy returns here and skips all
		// of the initialisation.
		if (Instance != this) return;

		// GDEDataManager is initialised with the gde_data set before SetupDatas constructs the GDE
		// wrappers that read from it.
		GDEDataManager.Init ("gde_data");
		SetupDatas();
		// Adds the I2 localization ResourceManager component to this persistent object, once per
		// surviving instance.
		gameObject.AddComponent<I2.Loc.ResourceManager>();
	}

	/// <summary>
	/// Builds fresh GDE wrapper objects for the player, settings and mine teams, then seeds
	/// defaults for anything a new save lacks. The seeding steps test for empty lists, zero
	/// counters or unset records first, so running this on an existing save leaves stored values
	/// alone. Order matters: the league defaults zero the career unlock levels, setupDecorations
	/// runs before checkCareerUnlocked reads building levels, and the starter handheld is added
	/// last.
	/// </summary>
	public void SetupDatas(){
		// Setup data
		playerData = new GDEPlayerData ("playerData");
		settingData = new GDESettingData ("settings");

		woodTeam = new GDEWoodTeamData ("woodTeam");
		stoneTeam = new GDEStoneTeamData ("stoneTeam");
		copperTeam = new GDECopperTeamData ("copperTeam");


		if( playerData.heroesOwned != null){ 
			// A player who has not finished the hire tutorial and holds no coin gets 1000 coins.
			// ChangeCoin also counts them toward the earnGold achievement.
			if ( (PlayerPrefs.GetInt("tut_hire",0) == 0) && (GetCoin() <= 0) ){ //   first game
				ChangeCoin( 1000 );
			}
		}

		// The battle team is a fixed list of six hashcode slots, where 0 means empty. SetHeroTeam
		// and GetHeroHashcodeByTeamIndex index into it directly, so it must have its six entries
		// before either is used.
		if( playerData.heroesTeam != null && playerData.heroesTeam.Count == 0 ){
			for ( int i = 0 ; i < 6 ; i++ ) {
				playerData.heroesTeam.Add( 0 );
			}
			playerData.Set_heroesTeam();
		}

		// Clamps each owned hero's upgrade count so that the star total lv + starNumUpgradeTimes
		// stays at 5 or below.
		if( playerData.heroesOwned != null){
			fixKnightsStarUpBug ();
		}

		// A league with no knight capacity is treated as unset. It gets mine 7001, room for 3
		// knights, 1 dispatch, hire level 1, and unlock level 0 for every career.
		if (playerData.league != null && playerData.league.maxKnightNum <= 0) {
			playerData.league.currentMineID = 7001;
			playerData.league.maxKnightNum = 3;
			playerData.league.maxDispatchNum = 1;
			playerData.league.maxKnightHireLevel = 1;
			playerData.league.unlockLvAngel = 0;
			playerData.league.unlockLvArcher = 0;
			playerData.league.unlockLvElf = 0;
			playerData.league.unlockLvMage = 0;
			playerData.league.unlockLvPaladin = 0;
			playerData.league.unlockLvPriest = 0;
			playerData.league.unlockLvSoldier = 0;
			playerData.league.unlockLvThief = 0;
			playerData.league.unlockLvTramp = 0;

		}

        // Bag sizes, buildings, employers, goods, NPCs, relics, jobs and achievements are each
        // seeded only when missing or empty.
        setupUnlockNum();
        setupDecorations();
        setupEmployers ();
		setupGoods ();
		setupNpcs ();
		setupRelics ();
		setupJobs ();
		setupAchievement ();

		// Recomputes career unlock levels from the current building levels each time the data is
		// set up. checkCareerUnlocked only raises levels.
		checkCareerUnlocked ();

		// Gives a starter handheld (id 9999, lv 5, type 7) when the bag has none. The sword and
		// shield lists leave id 9999 out, and addHandheld also counts it toward ownEquip.
		if ( playerData.handhelds.Count == 0 ){
			// give initial sword
			addHandheld (9999,5,7,1);
		}
	}

	/// <summary>
	/// Keeps lv + starNumUpgradeTimes at 5 or below for each owned hero, the same total that
	/// getStar5KnightsNum treats as the maximum. Example: lv 3 with 4 upgrades gives 7, so the
	/// upgrades are cut to 5 − 3 = 2. Heroes already at or below 5 are unchanged.
	/// </summary>
	public void fixKnightsStarUpBug(){
		foreach(var item in playerData.heroesOwned ){ 
			if(item.lv + item.starNumUpgradeTimes > 5){
				item.starNumUpgradeTimes = 5-item.lv;
			}
		}
		playerData.Set_heroesTeam ();
	}

	/// <summary>
	/// A zero unlock count marks a slot limit that was never set, so it is replaced by the start
	/// value from SDConstants. Materials use their own start value, and counts already above zero
	/// are kept.
	/// </summary>
	public void setupUnlockNum(){
		if (playerData.handheldUnlockedNum == 0){
			playerData.handheldUnlockedNum = SDConstants.bagItemsStartNum;
		}
		if (playerData.armorUnlockedNum == 0){
			playerData.armorUnlockedNum = SDConstants.bagItemsStartNum;
		}
		if (playerData.stoneUnlockedNum == 0){
			playerData.stoneUnlockedNum = SDConstants.bagItemsStartNum;
		}
		if (playerData.potionUnlockedNum == 0){
			playerData.potionUnlockedNum = SDConstants.bagItemsStartNum;
		}
		if (playerData.materialUnlockedNum == 0){
			playerData.materialUnlockedNum= SDConstants.materialItemsStartNum;
		}
	}

	/// <summary>
	/// Creates SDConstants.maxHireNumPerTime empty employer slots keyed Employer1, Employer2 and so
	/// on. setEmployer, setEmployerHired and getEmployer find a slot by that key from a zero-based
	/// index, so index 0 maps to Employer1.
	/// </summary>
	public void setupEmployers(){
		// setup knight employers
		if ( playerData.employers.Count == 0 ){
			for ( int i = 0 ; i < SDConstants.maxHireNumPerTime ; i++ ) {
				GDEEmployerData itemData = new GDEEmployerData("Employer" + (i + 1) );
				itemData.employerId = 0;
				itemData.employerLv = 0;
				itemData.isHired = false;
				playerData.employers.Add( itemData );
			}
			playerData.Set_employers();
			// Set when fresh employer slots are created; resetPlayerData sets the same PlayerPrefs
			// flag.
			PlayerPrefs.SetInt("RefreshEmployersOnce",1);
		}
	}

	/// <summary>
	/// Creates SDConstants.storeItemsNum empty store slots keyed Good1 upward, matching the
	/// zero-based index used by setGood, setGoodSold and getGood.
	/// </summary>
	public void setupGoods(){
		// setup store goods
		if ( playerData.goods.Count == 0 ) {
			for ( int i = 0 ; i < SDConstants.storeItemsNum ; i++ ) {
				GDEGoodData itemData = new GDEGoodData("Good" + (i + 1) );
				itemData.id = 0;
				itemData.goodType = 0;
				itemData.isSold = false;
				playerData.goods.Add( itemData );
			}
			playerData.Set_goods();
		}
	}

	/// <summary>
	/// Creates one unclaimed entry per row of the achievement table, keyed by the row's id, only
	/// when the list is empty. Rows added to the table later are not appended to an existing save.
	/// The method also creates the counters object when it is missing.
	/// </summary>
	public void setupAchievement(){
		List<Dictionary<string, string>> achievementData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("achievement");
		if ( playerData.achievements.Count == 0 ) {
			for ( int i = 0 ; i < achievementData.Count ; i++
			) {
				Dictionary<string, string> itemData = achievementData[i];
				int ID = getInteger(itemData ["id"]);
				GDEAchievementData achievementItemData = new GDEAchievementData("achievement" + ID);
				achievementItemData.id = ID;
				achievementItemData.isRewardReceived = false;
				playerData.achievements.Add( achievementItemData );
			}
			playerData.Set_achievements();
		}

		// addAchievementDataByType and getAchievementDataByType read these counters, so this
		// object must exist before either runs.
		if (playerData.achievementDatas == null ){
			playerData.achievementDatas = new GameDataEditor.GDEAchievementDataData ("achievementData");
		}
	}


	/// <summary>
	/// Bag slot limits per category. Each add method below raises its limit by
	/// SDConstants.bagItemUnlockedNumPerTime, and materials use the same step.
	/// </summary>
	public int getHandheldUnlockedNum(){return playerData.handheldUnlockedNum;}

	public void addHandheldUnlockedNum(){playerData.handheldUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;}

	public int getArmorUnlockedNum(){return playerData.armorUnlockedNum;}

	public void addArmorUnlockedNum(){ playerData.armorUnlockedNum += SDConstants.bagItemUnlockedNumPerTime; }

	public int getStoneUnlockedNum(){return playerData.stoneUnlockedNum;}

	public void addStoneUnlockedNum(){playerData.stoneUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;}

	public int getPotionUnlockedNum(){return playerData.potionUnlockedNum;}

	public void addPotionUnlockedNum(){playerData.potionUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;}

	public int getMaterialUnlockedNum(){return playerData.materialUnlockedNum;}

	public void addMaterialUnlockedNum(){playerData.materialUnlockedNum += SDConstants.bagItemUnlockedNumPerTime;}


	public List<GDEAchievementData> getAchievements(){return playerData.achievements;}

	public GDEAchievementDataData getAchievementData(){return playerData.achievementDatas;}

	/// <summary>
	/// Returns the counter for an achievement type. castleLv and passLv are not stored counters:
	/// they are computed from the castle exp table and from the max pass level. Unknown type
	/// strings return 0.
	/// </summary>
	public int getAchievementDataByType(string type){
		int result = 0;
		GDEAchievementDataData achievementDatas = playerData.achievementDatas;

		if (type == "login"){
			result = achievementDatas.login;
		}else if (type == "castleLv"){
			result = getMainCastleLevel();
		}else if (type == "killEnemy"){
			result = achievementDatas.killEnemy;
		}else if (type == "passLv"){
			result = GetMaxPassLevel();
		}else if (type == "killBoss"){
			result = achievementDatas.killBoss;
		}else if (type == "forgeEquip"){
			result = achievementDatas.forgeEquip;
		}else if (type == "forgePotion"){
			result = achievementDatas.forgePotion;
		}else if (type == "usePotion"){
			result = achievementDatas.usePotion;
		}else if (type == "ownKnight"){
			result = achievementDatas.ownKnight;
		}else if (type == "ownKnightFightForce"){
			result = achievementDatas.ownKnightFightForce;
		}else if (type == "ownEquip"){
			result = achievementDatas.ownEquip;
		}else if (type == "finishTarget"){
			result = achievementDatas.finishTarget;
		}else if (type == "earnGold"){
			result = achievementDatas.earnGold;
		}else if (type == "earnGem"){
			result = achievementDatas.earnGem;
		}

		return result;
	}

	/// <summary>
	/// Adds num to the named counter, and most counters simply accumulate. ownKnightFightForce
	/// instead keeps the highest value reported, and earnGold skips the addition when it would
	/// overflow int. castleLv, passLv and unknown types are ignored.
	/// </summary>
	public void addAchievementDataByType(string type, int num = 1){
		GDEAchievementDataData achievementDatas = playerData.achievementDatas;

		if (type == "login"){
			achievementDatas.login += num;
		}else if (type == "killEnemy"){
			achievementDatas.killEnemy += num;
		}else if (type == "killBoss"){
			achievementDatas.killBoss += num;
		}else if (type == "forgeEquip"){
			achievementDatas.forgeEquip += num;
		}else if (type == "forgePotion"){
			achievementDatas.forgePotion += num;
		}else if (type == "usePotion"){
			achievementDatas.usePotion += num;
		}else if (type == "ownKnight"){
			achievementDatas.ownKnight += num;
		}else if (type == "ownKnightFightForce"){
			// Max tracking: with 120 stored, reporting 90 leaves 120 and reporting 150 stores 150.
			if (num >= achievementDatas.ownKnightFightForce){
				achievementDatas.ownKnightFightForce = num;
			}
		}else if (type == "ownEquip"){
			achievementDatas.ownEquip += num;
		}else if (type == "finishTarget"){
			achievementDatas.finishTarget += num;
		}else if (type == "earnGold"){
			// The whole addition is dropped, not clamped, when num exceeds the room left below
			// int.MaxValue.
			if ( num <= (int.MaxValue - achievementDatas.earnGold) ){
				achievementDatas.earnGold += num;
			}
		}else if (type == "earnGem"){
			achievementDatas.earnGem += num;
		}
	}

	/// <summary>
	/// Marks the first achievement with this id as claimed and saves the list; an unknown id
	/// changes nothing.
	/// </summary>
	public void setAchievementReceived(int id){
		foreach ( GDEAchievementData achievementData in playerData.achievements ){
			if ( achievementData.id == id ){
				achievementData.isRewardReceived = true;
				playerData.Set_achievements();
				break;
			}
		}
	}


	/// <summary>
	/// When fewer than SDConstants.npcsNum NPC entries exist, appends npcsNum idle entries keyed
	/// NPC1 upward with no target. setNpcState, getNpcState and setNpcTargetId look them up by that
	/// key from a zero-based index.
	/// </summary>
	public void setupNpcs(){
		// setup npc state
		// for refresh
		if ( playerData.npcs.Count < SDConstants.npcsNum) {
			for ( int i = 0 ; i < SDConstants.npcsNum ; i++ ) {
				GDENpcData itemData = new GDENpcData("NPC" + (i + 1) );
				itemData.state = (int)SDConstants.NPCState.Idle;
				itemData.targetId = 0;
				playerData.npcs.Add( itemData );
			}
			playerData.Set_npcs();
		}
	}

	/// <summary>
	/// Zeroes every building level and the castle exp when the wall level is zero or below; that is
	/// how an unset decoration record is recognised. A save with wall level 1 or more is left
	/// untouched even if other buildings are at zero.
	/// </summary>
	public void setupDecorations(){
		// setup Decorations
		if ( playerData.decorations != null && playerData.decorations.WallLv <= 0) {
			playerData.decorations.WallLv = 0;
			playerData.decorations.GardenLv = 0;
			playerData.decorations.CongressHallLv = 0;
			playerData.decorations.KnightResidenceLv = 0;
			playerData.decorations.KnightRestaurantLv = 0;
			playerData.decorations.AltarLv = 0;
			playerData.decorations.StableLv = 0;
			playerData.decorations.UtilityRoomLv = 0;
			playerData.decorations.MageHallLv = 0;

			playerData.decorations.TheaterLv = 0;

			playerData.decorations.MainCastleExp = 0;
		}
	}

	/// <summary>
	/// Seeds SDConstants.elfStoreStoneNum unowned relics with ids 10001 upward when the list is
	/// shorter than that. Their keys start at Relic0, while the other seeded lists start at 1.
	/// </summary>
	public void setupRelics(){
		// setup relic state
		// for refresh
		if ( playerData.relics != null && playerData.relics.Count < SDConstants.elfStoreStoneNum) {
			for ( int i = 0 ; i < SDConstants.elfStoreStoneNum ; i++ ) {
				GDERelicData itemData = new GDERelicData("Relic" + (i ) );
				itemData.id = 10001 + i;
				itemData.isOwned = false;
				playerData.relics.Add( itemData );
			}
			playerData.Set_relics();
		}
	}

	/// <summary>
	/// Creates six jobs keyed Jobs1 to Jobs6, each with no unlock level, no stored gold and an
	/// empty start time. The job getters and setters map index 0 to Jobs1.
	/// </summary>
	public void setupJobs(){
		// setup jobs state
		if ( playerData.jobs != null && playerData.jobs.Count == 0) {
			for ( int i = 0 ; i < 6 ; i++ ) {
				GDEJobsData itemData = new GDEJobsData("Jobs" + (i + 1) );
				itemData.jobUnlockLv = 0;
				itemData.goldAddStartTime = string.Empty;
				itemData.goldCurrNum = 0;
				playerData.jobs.Add( itemData );
			}
			playerData.Set_jobs();
		}
	}

	/// <summary>
	/// Finds the job by key. An index with no matching job returns 0, and the sibling getters
	/// return 0 or an empty string in the same case.
	/// </summary>
	public int getJobsUnlockLv( int index ){
		int result = 0;
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				result = jobData.jobUnlockLv ;
				break;
			}
		}
		return result;
	}

	public int getJobsCurrGoldNum( int index ){
		int result = 0;
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				result = jobData.goldCurrNum ;
				break;
			}
		}
		return result;
	}

	public string getJobsStartTime( int index ){
		string result = string.Empty;
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				result = jobData.goldAddStartTime;
				break;
			}
		}
		return result;
	}

	public void addJobsUnlockLv( int index ){
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				jobData.jobUnlockLv++ ;
				break;
			}
		}
	}

	/// <summary>
	/// Stores the job's gold, writing negative values as 0. An unknown index changes nothing.
	/// </summary>
	public int setJobsCurrGoldNum( int index, int val ){
		int result = 0;
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				if (val < 0)
					jobData.goldCurrNum = 0;
				else
					jobData.goldCurrNum = val ;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Stores the start time text as given; it is not parsed or checked here.
	/// </summary>
	public string setJobsStartTime( int index, string time ){
		string result = string.Empty;
		foreach( GDEJobsData jobData in playerData.jobs ){
			if ( jobData.Key == ("Jobs" + (index + 1))){
				jobData.goldAddStartTime = time ;
				break;
			}
		}
		return result;
	}

	// test buff
	public void testMaterials(){
		// Test seeding: when the material list exists and is empty, adds 1000 of each material id
		// from 10001 to 10019.
		if( playerData.materials != null && playerData.materials.Count == 0 ){
			for( int i = 10001; i < 10020; i++ ){
				addMaterial( i, 1000 );
			}
		}
	}

	// test buff
	public void testPotions(){
		// Test seeding, only when the potion list is empty: ids 10071 to 10077 are added as usable
		// in game and 10078 to 10092 as not usable, 500 of each.
		if( playerData.potions != null && playerData.potions.Count == 0){
			for( int i = 10071; i < 10078; i++ ){ // 
				addPotion( i, true, 500 ); // normal
			}
			for( int i = 10078; i < 10093; i++ ){ // 
				addPotion( i, false, 500 ); // special
			}
		}
	}

	/// <summary>
	/// Wipes every PlayerPrefs key and the saved GDE data. The wrapper objects already held in the
	/// fields are not rebuilt here.
	/// </summary>
	public void ResetDatas(){
		PlayerPrefs.DeleteAll ();
		GDEDataManager.ClearSaved ();
	}

	/// <summary>
	/// Returns the parsed table for a file under Resources/Data. Seventeen known names are cached
	/// in their dataListResult slot on first use, so later calls share one list. Any other name,
	/// such as CareerUnlock or an itemFileName passed to getItemBuyPrice, is parsed again on every
	/// call. Callers receive the cached list itself, so changing it changes what later callers see.
	/// </summary>
	public List<Dictionary<string, string>> ReadFromCSV(string filename){
		if (filename == "achievement"){
			if (dataListResult1 == null){
				dataListResult1 = ReadDataFromCSV(filename);
			}
			return dataListResult1;
		}

		if (filename == "armor"){
			if (dataListResult2 == null){
				dataListResult2 = ReadDataFromCSV(filename);
			}
			return dataListResult2;
		}

		if (filename == "decoration"){
			if (dataListResult3 == null){
				dataListResult3 = ReadDataFromCSV(filename);
			}
			return dataListResult3;
		}

		if (filename == "enemy"){
			if (dataListResult4 == null){
				dataListResult4 = ReadDataFromCSV(filename);
			}
			return dataListResult4;
		}

		if (filename == "femaleHeadOffset"){
			if (dataListResult5 == null){
				dataListResult5 = ReadDataFromCSV(filename);
			}
			return dataListResult5;
		}

		if (filename == "femaleNames"){
			if (dataListResult6 == null){
				dataListResult6 = ReadDataFromCSV(filename);
			}
			return dataListResult6;
		}

		if (filename == "forgeLvUp"){
			if (dataListResult7 == null){
				dataListResult7 = ReadDataFromCSV(filename);
			}
			return dataListResult7;
		}

		if (filename == "forgeMaterial"){
			if (dataListResult8 == null){
				dataListResult8 = ReadDataFromCSV(filename);
			}
			return dataListResult8;
		}

		if (filename == "handheld"){
			if (dataListResult9 == null){
				dataListResult9 = ReadDataFromCSV(filename);
			}
			return dataListResult9;
		}

		if (filename == "maleHeadOffset"){
			if (dataListResult10 == null){
				dataListResult10 = ReadDataFromCSV(filename);
			}
			return dataListResult10;
		}

		if (filename == "maleNames"){
			if (dataListResult11 == null){
				dataListResult11 = ReadDataFromCSV(filename);
			}
			return dataListResult11;
		}

		if (filename == "material"){
			if (dataListResult12 == null){
				dataListResult12 = ReadDataFromCSV(filename);
			}
			return dataListResult12;
		}

		if (filename == "knightLvUp"){
			if (dataListResult13 == null){
				dataListResult13 = ReadDataFromCSV(filename);
			}
			return dataListResult13;
		}

		if (filename == "potion"){
			if (dataListResult14 == null){
				dataListResult14 = ReadDataFromCSV(filename);
			}
			return dataListResult14;
		}

		if (filename == "relic"){
			if (dataListResult15 == null){
				dataListResult15 = ReadDataFromCSV(filename);
			}
			return dataListResult15;
		}

		if (filename == "stone"){
			if (dataListResult16 == null){
				dataListResult16 = ReadDataFromCSV(filename);
			}
			return dataListResult16;
		}

		if (filename == "target"){
			if (dataListResult17 == null){
				dataListResult17 = ReadDataFromCSV(filename);
			}
			return dataListResult17;
		}

		// Uncached fallback for names not listed above.
		return ReadDataFromCSV(filename);
	}

	/// <summary>
	/// Loads Resources/Data/&lt;filename&gt; as a TextAsset and splits it as comma-separated text.
	/// It then converts the rows into one dictionary each, which callers read by header names such
	/// as id and hp. If no such asset exists, the cast yields null and reading its text throws.
	/// </summary>
	public List<Dictionary<string, string>> ReadDataFromCSV( string filename ){
		List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
		TextAsset binAsset = Resources.Load("Data/" + filename) as TextAsset;
		List<string[]> entries = LocalizationReader.ReadCSV(binAsset.text,',');
		// Convert entries into a dictionary-friendly format (with keys originating from the first col)
		result = ROHelper.ConvertCsvListToDictWithAttributes(entries);
		return result;
	}

	/// <summary>
	/// Fills the cache slots one file per step, pausing SDConstants.READ_CSV_TIME seconds between
	/// files so parsing is spread over time instead of done in one frame. Each file is still read
	/// on the main thread in a single call. A slot that a caller already filled on demand is
	/// overwritten with a new list instance.
	/// </summary>
	public IEnumerator IELoadFileAsynchronously(){

		dataListResult1 = ReadDataFromCSV("achievement");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult2 = ReadDataFromCSV("armor");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult3 = ReadDataFromCSV("decoration");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult4 = ReadDataFromCSV("enemy");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult5 = ReadDataFromCSV("femaleHeadOffset");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult6 = ReadDataFromCSV("femaleNames");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult7 = ReadDataFromCSV("forgeLvUp");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult8 = ReadDataFromCSV("forgeMaterial");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult9 = ReadDataFromCSV("handheld");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult10 = ReadDataFromCSV("maleHeadOffset");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult11 = ReadDataFromCSV("maleNames");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult12 = ReadDataFromCSV("material");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult13 = ReadDataFromCSV("knightLvUp");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult14 = ReadDataFromCSV("potion");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult15 = ReadDataFromCSV("relic");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult16 = ReadDataFromCSV("stone");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult17 = ReadDataFromCSV("target");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);

        // Animation tables come from Resources/Data/animation and go to slot 18 and slots 20 to 28
        // through ReadAnimDataFromCSV.
        dataListResult18 = ReadAnimDataFromCSV ("enemyAnim");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		// for player knights animation
		dataListResult20 = ReadAnimDataFromCSV ("knightAnim0");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult21 = ReadAnimDataFromCSV ("knightAnim1");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult22 = ReadAnimDataFromCSV ("knightAnim2");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult23 = ReadAnimDataFromCSV ("knightAnim3");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult24 = ReadAnimDataFromCSV ("knightAnim4");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult25 = ReadAnimDataFromCSV ("knightAnim5");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult26 = ReadAnimDataFromCSV ("knightAnim6");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult27 = ReadAnimDataFromCSV ("knightAnim7");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		dataListResult28 = ReadAnimDataFromCSV ("knightAnim8");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
	}

	/// <summary>
	/// Same caching scheme as ReadFromCSV, for enemyAnim and knightAnim0 to knightAnim8. Any other
	/// name is parsed fresh on each call.
	/// </summary>
	public List<Dictionary<string, string>> ReadAnimFromCSV(string filename){
		if (filename == "enemyAnim"){
			if (dataListResult18 == null){
				dataListResult18 = ReadAnimDataFromCSV("enemyAnim");
			}
			return dataListResult18;
		}

		if (filename == "knightAnim0"){
			if (dataListResult20 == null){
				dataListResult20 = ReadAnimDataFromCSV("knightAnim0");
			}
			return dataListResult20;
		}

		if (filename == "knightAnim1"){
			if (dataListResult21 == null){
				dataListResult21 = ReadAnimDataFromCSV("knightAnim1");
			}
			return dataListResult21;
		}

		if (filename == "knightAnim2"){
			if (dataListResult22 == null){
				dataListResult22 = ReadAnimDataFromCSV("knightAnim2");
			}
			return dataListResult22;
		}

		if (filename == "knightAnim3"){
			if (dataListResult23 == null){
				dataListResult23 = ReadAnimDataFromCSV("knightAnim3");
			}
			return dataListResult23;
		}

		if (filename == "knightAnim4"){
			if (dataListResult24 == null){
				dataListResult24 = ReadAnimDataFromCSV("knightAnim4");
			}
			return dataListResult24;
		}

		if (filename == "knightAnim5"){
			if (dataListResult25 == null){
				dataListResult25 = ReadAnimDataFromCSV("knightAnim5");
			}
			return dataListResult25;
		}

		if (filename == "knightAnim6"){
			if (dataListResult26 == null){
				dataListResult26 = ReadAnimDataFromCSV("knightAnim6");
			}
			return dataListResult26;
		}

		if (filename == "knightAnim7"){
			if (dataListResult27 == null){
				dataListResult27 = ReadAnimDataFromCSV("knightAnim7");
			}
			return dataListResult27;
		}

		if (filename == "knightAnim8"){
			if (dataListResult28 == null){
				dataListResult28 = ReadAnimDataFromCSV("knightAnim8");
			}
			return dataListResult28;
		}

		return ReadAnimDataFromCSV(filename);
	}

	/// <summary>
	/// Same loading and parsing as ReadDataFromCSV, but from the animation subfolder; a missing
	/// asset makes the text read throw.
	/// </summary>
	public List<Dictionary<string, string>> ReadAnimDataFromCSV(string filename){
		List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
		TextAsset binAsset = Resources.Load("Data/animation/" + filename) as TextAsset;
		List<string[]> entries = LocalizationReader.ReadCSV(binAsset.text,',');
		// Convert entries into a dictionary-friendly format (with keys originating from the first col)
		result = ROHelper.ConvertCsvListToDictWithAttributes(entries);
		return result;
	}

	
	#region DataGenerator
	public string getCurrVersion(){
		return SDConstants.CURR_VERSION_CODE;
	}

	public int GetPlayerOnlineTime(){
		return playerData.onlineTime;
	}

	/// <summary>
	/// Adds val to the online time, skipping the addition when it would overflow. A negative result
	/// is clamped to 0, so 100 with val −250 gives 0.
	/// </summary>
	public void ChangePlayerOnlineTime( int val ){
		if(val <= (int.MaxValue - playerData.onlineTime)){
			playerData.onlineTime += val ;
		}

		if( playerData.onlineTime < 0 ){
			playerData.onlineTime = 0;
		}
	}

	public void resetPlayerOnlineTime( ){
		playerData.onlineTime = 0 ;
	}

	public int GetCoin(){
		return playerData.coin;
	}

	public void SetCoin(  int val ){
		playerData.coin = val ;
	}

	/// <summary>
	/// Adds val to the coin total with an overflow guard and a floor of 0, records positive amounts
	/// toward earnGold, and posts CoinsNumberChanged for listeners. Example: 100 coins with val
	/// −150 first gives −50, which is clamped to 0. With val 50 the total becomes 150 and earnGold
	/// grows by 50.
	/// </summary>
	public void ChangeCoin( int val ){
		// When the sum would pass int.MaxValue the change is dropped entirely, but a positive val
		// is still counted for the achievement below.
		if(val <= (int.MaxValue - playerData.coin)){
			playerData.coin += val ;
		}

		if( playerData.coin < 0 ){
			playerData.coin = 0;
		}

		if (val > 0){
			addAchievementDataByType("earnGold",val);
		}

		// refresh UI
		NotificationCenter.DefaultCenter.PostNotification(this,"CoinsNumberChanged");
	}

	public int GetGem(){
		return playerData.gem;
	}

	/// <summary>
	/// Counts positive amounts toward earnGem, adds val, then saves all GDE data at once and posts
	/// GemsNumberChanged. This is the only method in the class that calls GDEDataManager.Save.
	/// </summary>
	public void ChangeGem( int val ){
		
		if (val > 0){
			addAchievementDataByType("earnGem",val);
		}

		playerData.gem += val ;
		GDEDataManager.Save ();

		// refresh UI
		NotificationCenter.DefaultCenter.PostNotification(this,"GemsNumberChanged");
	}
	// Dimension
	public int GetDimension(){
		return playerData.dimension;
	}

	public void SetDimension( int val ){
		playerData.dimension = val ;
	}
	// Pass level
	public int GetMaxPassLevel(){
		return playerData.maxPassLevel;
	}

	public void SetMaxPassLevel( int val ){
		playerData.maxPassLevel = val ;
	}

	// Last Pass level
	public int GetLastPassLevel(){
		return playerData.lastPassLevel;
	}
	
	public void SetLastPassLevel( int val ){
		playerData.lastPassLevel = val ;
	}

	/// <summary>
	/// Routes to the armor, handheld or stone adder by category; any other EquipType adds nothing.
	/// </summary>
	public void addEquip(SDConstants.EquipType type,int id, int lv, int equipType,int num = 1){
		if(type == SDConstants.EquipType.Armor){
			addArmor(id,lv,equipType,num);
		}else if(type == SDConstants.EquipType.Handheld){
			addHandheld(id,lv,equipType,num);
		}else if(type == SDConstants.EquipType.Stone){
			addStone(id,lv,equipType,num);
		}
	}

	/// <summary>
	/// Adds num pieces to the stack with the same id and level, or creates a new stack keyed
	/// armor&lt;id&gt;lv&lt;lv&gt;, so id 301 at lv 2 gives armor301lv2. The ownEquip achievement
	/// is counted before the merge, so it grows by num in both cases. Set_armors is called only
	/// when a new stack is appended; growing an existing stack changes its num in place.
	/// </summary>
	public void addArmor(int id,int lv, int type,int num = 1){

		addAchievementDataByType("ownEquip",num);

		bool isIdExist = false;
		if (playerData.armors.Count != 0){
			foreach (var item in playerData.armors) {
				// Stacks are matched on both id and level, so the same armor at level 2 and at
				// level 3 stays in two entries.
				if ( (item.id == id) && (item.lv == lv) ){

					item.num += num;
					isIdExist = true;
					break;
				}	
		}
		}
		if (!isIdExist){
			// new item
			GDEArmorData dataItem = new GDEArmorData("armor" + id + "lv" + lv);
			dataItem.id = id;
			dataItem.lv = lv;
			dataItem.num = num;
			dataItem.armorType = type;

			playerData.armors.Add(dataItem);
			playerData.Set_armors();
		}
	}

	/// <summary>
	/// Same merge rule as addArmor, for handhelds, with new stacks keyed
	/// handheld&lt;id&gt;lv&lt;lv&gt;. SetupDatas uses this path for the starter item.
	/// </summary>
	public void addHandheld(int id,int lv,int type,int num = 1){

		addAchievementDataByType("ownEquip",num);

		bool isIdExist = false;
		if (playerData.handhelds.Count != 0){
			foreach (var item in playerData.handhelds) {
				if ( (item.id == id) && (item.lv == lv) ){
					item.num += num;
					isIdExist = true;
					break;
				}	
		}
		}
		if (!isIdExist){
			// new item
			GDEHandheldData dataItem = new GDEHandheldData("handheld" + id + "lv" + lv);
			dataItem.id = id;
			dataItem.lv = lv;
			dataItem.num = num;
			dataItem.handheldType = type;

			playerData.handhelds.Add(dataItem);
			playerData.Set_handhelds();
		}
	}

	/// <summary>
	/// Same merge rule as addArmor, for stones, with new stacks keyed stone&lt;id&gt;lv&lt;lv&gt;.
	/// </summary>
	public void addStone(int id,int lv,int type,int num = 1){

		addAchievementDataByType("ownEquip",num);

		bool isIdExist = false;
		if (playerData.stones.Count != 0){
			foreach (var item in playerData.stones) {
				if ( (item.id == id) && (item.lv == lv) ){
					item.num += num;
					isIdExist = true;
					break;
				}	
		}
		}
		if (!isIdExist){
			// new item
			GDEStoneData dataItem = new GDEStoneData("stone" + id + "lv" + lv);
			dataItem.id = id;
			dataItem.lv = lv;
			dataItem.num = num;
			dataItem.stoneType = type;

			playerData.stones.Add(dataItem);
			playerData.Set_stones();
		}
	}

	/// <summary>
	/// Reads the level column of the category's table row for this id. Returns 0 when the category
	/// is unknown or the id has no row.
	/// </summary>
	public int getEquipLevelById(SDConstants.EquipType type,int equipId){
		int result = 0;
		if(type == SDConstants.EquipType.Armor){
			result = getArmorLevelById(equipId);
		}else if(type == SDConstants.EquipType.Stone){
			result = getStoneLevelById(equipId);
		}else if(type ==SDConstants.EquipType.Handheld){
			result = getHandheldLevelById(equipId);
		}

		return result;
	}


	/// <summary>
	/// Linear scan of the armor table: the first row whose id parses to equipId wins, and an
	/// unparsable id cell reads as 0.
	/// </summary>
	public int getArmorLevelById(int equipId){
		int result = 0;

		// check the library
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int i = 0; i < dataList.Count; ++i) {
			Dictionary<string, string> item = dataList[i];
			if( getInteger( item["id"] ) == equipId ){
				result = getInteger( item["level"] ) ;
				break;
			}
		}

		return result;
	}

	public int getStoneLevelById(int equipId){
		int result = 0;

		// check the library
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int i = 0; i < dataList.Count; ++i) {
			Dictionary<string, string> item = dataList[i];
			if( getInteger( item["id"] ) == equipId ){
				result = getInteger( item["level"] ) ;
				break;
			}
		}

		return result;
	}

	public int getHandheldLevelById(int equipId){
		int result = 0;

		// check the library
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int i = 0; i < dataList.Count; ++i) {
			Dictionary<string, string> item = dataList[i];
			if( getInteger( item["id"] ) == equipId ){
				result = getInteger( item["level"] ) ;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Takes the count of the first stack with this id, whatever its level, then subtracts one for
	/// each hero wearing that id. Example: a stack of 3 worn by two heroes gives 1. Stacks of the
	/// same id at other levels are not added in.
	/// </summary>
	public int getUnequipedArmorNumById(int equipId){
		int result = 0;

		foreach(var armor in playerData.armors){
			if (armor.id == equipId){
				result = armor.num;
				break;
			}
		}

		foreach(var hero in playerData.heroesOwned){
			if(hero.equipedArmor != null && hero.equipedArmor.equipId == equipId){
				result--;
			}
		}

		return result;
	}

	/// <summary>
	/// Same as the armor count, but a hero can hold the id in both hands, and each hand subtracts
	/// one.
	/// </summary>
	public int getUnequipedHandheldNumById(int equipId){
		int result = 0;

		foreach(var armor in playerData.handhelds){
			if (armor.id == equipId){
				result = armor.num;
				break;
			}
		}
		foreach(var hero in playerData.heroesOwned){
			if(hero.equipedMasterHand != null && hero.equipedMasterHand.equipId == equipId){
				result--;
			}
			if(hero.equipedSlaveHand != null && hero.equipedSlaveHand.equipId == equipId){
				result--;
			}
		}

		return result;
	}

	/// <summary>
	/// Same rule for stones, subtracting once for each stone slot that holds the id.
	/// </summary>
	public int getUnequipedStoneNumById(int equipId){
		int result = 0;

		foreach(var armor in playerData.stones){
			if (armor.id == equipId){
				result = armor.num;
				break;
			}
		}
		foreach(var hero in playerData.heroesOwned ){
			if(hero.equipedStone1 != null && hero.equipedStone1.equipId == equipId){
				result--;
			}
			if(hero.equipedStone2 != null && hero.equipedStone2.equipId == equipId){
				result--;
			}
		}

		return result;
	}

	/// <summary>
	/// Removes num pieces from the first stack with this id, at any level. When the stack holds num
	/// or fewer pieces it is removed whole, so selling 5 from a stack of 3 drops the stack. The
	/// break right after the removal ends the enumeration before the changed list is read again.
	/// </summary>
	public void sellArmor(int id,int num = 1){
		if (playerData.armors.Count != 0){
			foreach (var item in playerData.armors) {
				if ( (item.id == id) ){
					if ( item.num > num )
					{
						item.num -= num;
					}else{
						playerData.armors.Remove( item );
						playerData.Set_armors();
					}
					break;
				}	
		}
		}
	}

	/// <summary>
	/// Same rule as sellArmor, for handhelds.
	/// </summary>
	public void sellHandheld(int id,int num = 1){
		if (playerData.handhelds.Count != 0){
			foreach (var item in playerData.handhelds) {
				if ( (item.id == id) ){
					if ( item.num > num )
					{
						item.num -= num;
					}else{
						playerData.handhelds.Remove( item );
						playerData.Set_handhelds();
					}
					break;
				}	
			}
		}
	}

	/// <summary>
	/// Same rule as sellArmor, for stones.
	/// </summary>
	public void sellStone(int id,int num = 1){
		if (playerData.stones.Count != 0){
			foreach (var item in playerData.stones) {
				if ( (item.id == id) ){
					if ( item.num > num )
					{
						item.num -= num;
					}else{
						playerData.stones.Remove( item );
						playerData.Set_stones();
					}
					break;
				}	
			}
		}
	}



	/// <summary>
	/// Appends a new idle hero record keyed hero&lt;id&gt;hash&lt;hashCode&gt; and saves the list.
	/// It then reports the hero's fight force toward the ownKnightFightForce maximum and posts
	/// KnightsNumberChanged. The hashCode identifies the hero in every later lookup, so callers
	/// pass one that no owned hero has, as getKnightUniqHashcode tries to ensure.
	/// </summary>
	public void setHeroOwned(int id,int lv,int exp,int hashCode,string name,int fightForce, int starNumUpgradeTimes = 0){
		GDEHeroData dataItem = new GDEHeroData("hero" + id + "hash" + hashCode ) ;
		dataItem.id = id;
		dataItem.exp = exp;
		dataItem.lv = lv;
		dataItem.name = name;
		dataItem.fightForce = fightForce;
		dataItem.state = (int)SDConstants.HeroState.Idle; // idle normal player
		dataItem.hashCode = hashCode;
		dataItem.starNumUpgradeTimes = starNumUpgradeTimes;

		playerData.heroesOwned.Add( dataItem );
		playerData.Set_heroesOwned();

		// achievement
		addAchievementDataByType("ownKnightFightForce", fightForce);

		NotificationCenter.DefaultCenter.PostNotification(this,"KnightsNumberChanged");
	}

	/// <summary>
	/// Base fight force from stats: (HP + 2·STR + MGDamage/2 + MP) · Lv / 10, in integer
	/// arithmetic. Example: HP 20, STR 5, MGDamage 3, MP 4 at Lv 1 gives (20 + 10 + 1 + 4) · 1 / 10
	/// = 3.
	/// </summary>
	public int getKnightPower(int HP, int STR, int MGDamage, int MP,int Lv){
		return (HP + 2 * STR + MGDamage/2 + MP) * Lv /10;
	}

	/// <summary>
	/// Same weighting as getKnightPower, multiplied by Lv without the division by 10. The stats
	/// above at Lv 2 give 35 · 2 = 70.
	/// </summary>
	public int getEquipPower(int HP, int STR, int MGDamage, int MP,int Lv){
		return (HP + 2 * STR + MGDamage/2 + MP) * Lv;
	}

	/// <summary>
	/// Rebuilds the hero's stats from its id, upgrade count and potion bonuses into the shared
	/// _hero component, then applies relic effects. It turns those stats into base power at the
	/// level derived from exp and adds the stored fight force of each filled equipment slot. The
	/// hero must be owned: an unknown hashcode gives a null record and the field reads fail. The
	/// total is also reported to ownKnightFightForce, so every caller, including the sorts and team
	/// sums, can raise that record.
	/// </summary>
	public int getHeroWithEquipFightForce( int heroHashcode ){
		// The component is added lazily the first time any fight force is computed or a hero is
		// reborn.
		if (_hero == null){
			gameObject.AddComponent<SDBasicProperty> ();
			_hero = GetComponent<SDBasicProperty> ();
		}

		int fightForce = 0;

		int heroID = getHeroIdByHashCode ( heroHashcode );

		GDEHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode( heroHashcode );
		// The career is the hundred-thousands part of the id, so id 312345 gives career 3.
		int heroCareer = heroID / 100000 ;
		ROHeroData heroRo = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID ( heroID,heroData.starNumUpgradeTimes);
		
		// The level comes from the exp table, not from the stored lv field, which elsewhere is
		// combined with starNumUpgradeTimes as a star total.
		int lv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp ( heroData.exp);

		// Potion bonuses are added to hp, str, mgDamage and mp before initialisation; the other
		// stats come straight from GetHeroDataByID.
		_hero.initHeroData ((SDConstants.CareerType)heroCareer,lv,heroRo.starNum, heroRo.hp+heroData.hpPotionAdd, heroRo.str+heroData.strPotionAdd, heroRo.def
		                   , heroRo.speed, heroRo.cri, heroRo.criDmg, heroRo.dodge, heroRo.dmgReduction, heroRo.dmgReflection
			, heroRo.goldRate, heroRo.mgDamage+heroData.mgDamagePotionAdd, heroRo.mgRate, heroRo.mp+heroData.mpPotionAdd, heroRo.hpRegenPerTurn
			, heroRo.heroid,heroRo.name);
		// add relics resources
		_hero.addRelicEffect ();

		// Uses the stats after relic effects, read back from the component.
		int heroPower = getKnightPower(_hero.HP,_hero.STR,_hero.MGDamage,_hero.MP,lv);
		fightForce += heroPower;

		// equiped armor fight force
		if (heroData.equipedArmor != null){
			// Equipment adds the fight force stored on its slot when the item was equipped. A
			// cleared slot stores 0 and adds nothing.
			fightForce += heroData.equipedArmor.equipFightForce;
		}

		// equiped handheld fight force
		if (heroData.equipedMasterHand != null){
			fightForce += heroData.equipedMasterHand.equipFightForce;
		}

		// equiped slave handheld fight force
		if (heroData.equipedSlaveHand != null){
			fightForce += heroData.equipedSlaveHand.equipFightForce;
		}

		// equiped first stone fight force
		if (heroData.equipedStone1 != null){
			fightForce += heroData.equipedStone1.equipFightForce;
		}

		// equiped second stone fight force
		if (heroData.equipedStone2 != null){
			fightForce += heroData.equipedStone2.equipFightForce;
		}

		// achievement
		addAchievementDataByType("ownKnightFightForce", fightForce);

		return fightForce;
	}

	/// <summary>
	/// Returns the stored fight force of the hero's armor slot, or 0 when the hero is unknown or
	/// has no slot yet. The four methods below follow the same pattern for the other slots.
	/// </summary>
	public int getHeroEquipedArmorFightForce( int heroHashcode ){
		int fightForce = 0;
		
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedArmor != null){
					fightForce = playerData.heroesOwned[i].equipedArmor.equipFightForce;
				}
				break;
			}
		}

		return fightForce;
	}

	public int getHeroEquipedMasterHandFightForce( int heroHashcode ){
		int fightForce = 0;
		
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedMasterHand != null){
					fightForce = playerData.heroesOwned[i].equipedMasterHand.equipFightForce;
				}
				break;
			}
		}

		return fightForce;
	}

	public int getHeroEquipedSlaveHandFightForce( int heroHashcode ){
		int fightForce = 0;
		
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedSlaveHand != null){
					fightForce = playerData.heroesOwned[i].equipedSlaveHand.equipFightForce;
				}
				break;
			}
		}

		return fightForce;
	}

	public int getHeroEquipedStone1FightForce( int heroHashcode ){
		int fightForce = 0;
		
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedStone1 != null){
					fightForce = playerData.heroesOwned[i].equipedStone1.equipFightForce;
				}
				break;
			}
		}

		return fightForce;
	}

	public int getHeroEquipedStone2FightForce( int heroHashcode ){
		int fightForce = 0;
		
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedStone2 != null){
					fightForce = playerData.heroesOwned[i].equipedStone2.equipFightForce;
				}
				break;
			}
		}

		return fightForce;
	}

	/// <summary>
	/// Matches by hero id, not hashcode, so it answers whether any hero of that type is owned.
	/// </summary>
	public bool checkHeroOwned(int heroId){
		bool result = false;
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].id == heroId) {
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Takes the hero out of whichever team its state names, removes it from the owned list, resets
	/// its GDE record, posts KnightsNumberChanged and saves the list. The team slot is cleared
	/// first, so no battle, dispatch or employee slot keeps pointing at the fired hashcode.
	/// Equipment stacks also count worn pieces, so whatever the hero wore becomes unequipped once
	/// the record is gone. checkFireHeroEquipsUnequipedUpToMaxNum estimates whether that overflows
	/// the bag.
	/// </summary>
	public void fireHeroOwned(int hashCode){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == hashCode) {
				if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InBattleTeam){
					removeHeroFromBattleTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InDispatchTeam){
					removeHeroFromDispatchTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InMissionTeam){
					removeHeroFromMissionTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InEmployeeTeam){
					removeHeroFromEmployeeTeam( hashCode );
				}
				GDEHeroData firedHero = playerData.heroesOwned[i];
				playerData.heroesOwned.Remove( firedHero );
				firedHero.ResetAll();

				NotificationCenter.DefaultCenter.PostNotification(this,"KnightsNumberChanged");
				playerData.Set_heroesOwned();
				break;
			}
		}
	}

	/// <summary>
	/// Same team removal as fireHeroOwned, without deleting the hero. An unknown hashcode, or a
	/// hero whose state names no team, is left as it is.
	/// </summary>
	public void removeFromTeam(int hashCode){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == hashCode) {
				if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InBattleTeam){
					removeHeroFromBattleTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InDispatchTeam){
					removeHeroFromDispatchTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InMissionTeam){
					removeHeroFromMissionTeam( hashCode );
				}else if (playerData.heroesOwned[i].state == (int)SDConstants.HeroState.InEmployeeTeam){
					removeHeroFromEmployeeTeam( hashCode );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Writes the item into the armor slot of each owned hero with this hashcode, creating the slot
	/// object on first use with a key built from the hashcode. removeEquipedArmor clears the slot
	/// by passing all zeros, and this code never sets a slot back to null, so callers test equipId
	/// != 0. Armor stacks are not touched, because stacks count worn pieces too.
	/// </summary>
	public void equipArmor(int heroHashcode,int armorId,int armorLevel,int armorType, int fightForce){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedArmor == null){
					playerData.heroesOwned[i].equipedArmor = new GDEEquipmentData("heroEquipedArmor" + heroHashcode);
				}
				playerData.heroesOwned[i].equipedArmor.equipId = armorId;
				playerData.heroesOwned[i].equipedArmor.equipLv = armorLevel;
				playerData.heroesOwned[i].equipedArmor.equipType = armorType;
				playerData.heroesOwned[i].equipedArmor.equipFightForce = fightForce;
			}
		}
	}

	/// <summary>
	/// Same as equipArmor for the master hand (the default) or the slave hand, each with its own
	/// slot object and key.
	/// </summary>
	public void equipHandheld(int heroHashcode,int handheldId,int handheldLv,int handheldType, int fightForce,bool isMasterHand = true){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (isMasterHand){
					if (playerData.heroesOwned[i].equipedMasterHand == null){
						playerData.heroesOwned[i].equipedMasterHand = new GDEEquipmentData("heroEquipedMasterHandheld" + heroHashcode);
					}
					playerData.heroesOwned[i].equipedMasterHand.equipId = handheldId;
					playerData.heroesOwned[i].equipedMasterHand.equipLv = handheldLv;
					playerData.heroesOwned[i].equipedMasterHand.equipType = handheldType;
					playerData.heroesOwned[i].equipedMasterHand.equipFightForce = fightForce;
				}else{
					if (playerData.heroesOwned[i].equipedSlaveHand == null){
						playerData.heroesOwned[i].equipedSlaveHand = new GDEEquipmentData("heroEquipedSlaveHandheld" + heroHashcode);
					}
					playerData.heroesOwned[i].equipedSlaveHand.equipId = handheldId;
					playerData.heroesOwned[i].equipedSlaveHand.equipLv = handheldLv;
					playerData.heroesOwned[i].equipedSlaveHand.equipType = handheldType;
					playerData.heroesOwned[i].equipedSlaveHand.equipFightForce = fightForce;
				}
			}
		}
	}

	/// <summary>
	/// Same as equipArmor for the first stone slot (the default), or for the second when
	/// isSecondStone is true.
	/// </summary>
	public void equipStone(int heroHashcode,int stoneId,int stoneLevel,int stoneType, int fightForce,bool isSecondStone = false){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (!isSecondStone){
					if (playerData.heroesOwned[i].equipedStone1 == null){
						playerData.heroesOwned[i].equipedStone1 = new GDEEquipmentData("heroEquipedStone1" + heroHashcode);
					}
					playerData.heroesOwned[i].equipedStone1.equipId = stoneId;
					playerData.heroesOwned[i].equipedStone1.equipLv = stoneLevel;
					playerData.heroesOwned[i].equipedStone1.equipType = stoneType;
					playerData.heroesOwned[i].equipedStone1.equipFightForce = fightForce;
				}else{
					if (playerData.heroesOwned[i].equipedStone2 == null){
						playerData.heroesOwned[i].equipedStone2 = new GDEEquipmentData("heroEquipedStone2" + heroHashcode);
					}
					playerData.heroesOwned[i].equipedStone2.equipId = stoneId;
					playerData.heroesOwned[i].equipedStone2.equipLv = stoneLevel;
					playerData.heroesOwned[i].equipedStone2.equipType = stoneType;
					playerData.heroesOwned[i].equipedStone2.equipFightForce = fightForce;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the slot object, which can hold zeros after removal. null means the hero is unknown
	/// or never had this slot.
	/// </summary>
	public GDEEquipmentData GetHeroEquipArmor( int heroHashcode ){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedArmor != null){
					return playerData.heroesOwned[i].equipedArmor;
				}
			}
		}
		return null;
	}
	
	public GDEEquipmentData GetHeroEquipMasterHand( int heroHashcode ){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedMasterHand != null){
					return playerData.heroesOwned[i].equipedMasterHand;
				}
			}
		}
		return null;
	}
	
	public GDEEquipmentData GetHeroEquipSlaveHand( int heroHashcode ){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (playerData.heroesOwned[i].equipedSlaveHand != null){
					return playerData.heroesOwned[i].equipedSlaveHand;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// isSecondStone selects equipedStone2; otherwise equipedStone1 is returned.
	/// </summary>
	public GDEEquipmentData GetHeroEquipStone( int heroHashcode,bool isSecondStone = false){
		for (int i = 0; i < playerData.heroesOwned.Count; i++) {
			if (playerData.heroesOwned[i].hashCode == heroHashcode) {
				if (!isSecondStone){
					if (playerData.heroesOwned[i].equipedStone1 != null){
						return playerData.heroesOwned[i].equipedStone1;
					}
				}else{
					if (playerData.heroesOwned[i].equipedStone2 != null){
						return playerData.heroesOwned[i].equipedStone2;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Clears by writing zero id, level, type and fight force; the slot object itself remains. The
	/// four methods below clear the other slots the same way.
	/// </summary>
	public void removeEquipedArmor( int heroHashcode ){
		equipArmor(heroHashcode,0,0,0,0);
	}
	public void removeEquipedMasterHand( int heroHashcode ){
		equipHandheld(heroHashcode,0,0,0,0,true);
	}
	public void removeEquipedSlaveHand( int heroHashcode ){
		equipHandheld(heroHashcode,0,0,0,0,false);
	}
	public void removeEquipedStone1( int heroHashcode ){
		equipStone(heroHashcode,0,0,0,0,false);
	}
	public void removeEquipedStone2( int heroHashcode ){
		equipStone(heroHashcode,0,0,0,0,true);
	}

	// the battle team
	public List<int> GetHeroTeam(){
		// Returns the live list of six hashcode seats, not a copy.
		return playerData.heroesTeam; // return hashcode
	}

	/// <summary>
	/// Counts non-zero seats, that is, the filled battle seats.
	/// </summary>
	public int GetHeroInBattleTeamNum(){
		int result = 0;
		// all knights
		foreach ( int heroId in playerData.heroesTeam ) {
			
			if ( heroId != 0 ) {
				result += 1;
			}
		}
		return result;
	}

	// hero list
	public List<GDEHeroData> GetHeroOwned(){
		return playerData.heroesOwned;
	}

	/// <summary>
	/// Returns a new list ordered by lv + starNumUpgradeTimes, highest first, sorted through a
	/// parallel index array. Example: totals 2, 5, 3 give the records at positions 1, 2, 0. The
	/// records themselves are shared with playerData.
	/// </summary>
	public List<GDEHeroData> GetHeroOwnedByLevel(){
		List<GDEHeroData> fromList = playerData.heroesOwned;
		List<GDEHeroData> sortedList = new List<GDEHeroData>();

		int[] levelArr = new int[fromList.Count];
		int[] tmpArr	= new int[fromList.Count];

		for (int i=0; i<fromList.Count; i++)
			tmpArr[i] = i;

		for (int i=0; i<fromList.Count; i++)
			levelArr[i] = fromList[i].lv+fromList[i].starNumUpgradeTimes;

		// Quadratic exchange sort: whenever a later total is larger, both the total and its
		// original index are swapped. tmpArr ends up mapping each sorted position to a list index.
		for (int i=0; i<fromList.Count; i++){
			for (int j=i+1; j<fromList.Count; j++){
				if (levelArr[i] < levelArr[j])
				{
					int temp	= levelArr[i];
					levelArr[i] = levelArr[j];
					levelArr[j] = temp;

					temp	 = tmpArr[i];
					tmpArr[i] = tmpArr[j];
					tmpArr[j] = temp;
				}
			}
		}

		for (int i=0; i<fromList.Count; i++)
		{
			sortedList.Add(fromList[tmpArr[i]]);
		}
		return sortedList;
	}

	/// <summary>
	/// Heroes whose star total is exactly 1 and who are idle, in owned-list order.
	/// </summary>
	public List<GDEHeroData> GetLevel1HeroOwnedIdle(){
		List<GDEHeroData> fromList = playerData.heroesOwned;
		List<GDEHeroData> sortedList = new List<GDEHeroData>();
		
		for (int i=0; i<fromList.Count; i++){
			if ((fromList[i].lv+fromList[i].starNumUpgradeTimes)==1 && (fromList[i].state == (int)SDConstants.HeroState.Idle)){
				sortedList.Add(fromList[i]);
			}
		}
		return sortedList;
	}

	/// <summary>
	/// Starts at one seat, and each PlayerPrefs flag seatUnlocked1 to seatUnlocked5 adds its stored
	/// value. With flags of 0 or 1 the result is 1 to 6, matching the six-seat team list.
	/// </summary>
	public int getCurrKnightBattleNum(){
		int result = 1;
		result += PlayerPrefs.GetInt( "seatUnlocked" + "1" , 0 );
		result += PlayerPrefs.GetInt( "seatUnlocked" + "2" , 0 );
		result += PlayerPrefs.GetInt( "seatUnlocked" + "3" , 0 );
		result += PlayerPrefs.GetInt( "seatUnlocked" + "4" , 0 );
		result += PlayerPrefs.GetInt( "seatUnlocked" + "5" , 0 );
		return result;
	}

	// choose the default knights to normal battle or boss battle by fight force
	public void autoChooseKnightToBattle(){
		// boss and night level battle choose
		// fight force default set
		int currKnightBattleNum = getCurrKnightBattleNum() ;

		// Ranks heroes by full fight force, which recomputes each hero's stats. Current battle
		// members are cleared first. Heroes not on dispatch are then placed into seats 0, 1, 2 and
		// so on in ranking order until getCurrKnightBattleNum seats are filled. removeFromTeam
		// also pulls employees out of the employee team before they are seated.
		List<GDEHeroData>  heroList = GetHeroOwnedByFightForce();

		// reset the old battle team
		// check old battle team
		for (int i = 0; i < heroList.Count; i++) {
			// Clearing first zeroes the old seats, so seats left unfilled below stay empty.
			if ( heroList[i].state == (int)SDConstants.HeroState.InBattleTeam) {
				removeFromTeam(heroList[i].hashCode);
			}
		}

		// open currKnightBattleNum
		int openNum = Mathf.Min(heroList.Count,currKnightBattleNum);
		int counter = 0;

		for (int i = 0; i < heroList.Count; i++) {
			// Only heroes on dispatch are skipped; idle, employee and mission heroes can be
			// seated.
			if( heroList[i].state != (int)SDConstants.HeroState.InDispatchTeam){
				removeFromTeam(heroList[i].hashCode);
				SetHeroTeam(counter,heroList[i].hashCode);
				counter++;

				// Stops once every open seat has a hero. With fewer eligible heroes the loop
				// simply runs out.
				if (counter >= currKnightBattleNum){
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns a new list of the owned records ordered by getHeroWithEquipFightForce, highest
	/// first, using the same exchange sort as GetHeroOwnedByLevel. Each call rebuilds every hero's
	/// stats through the shared component, costing one full stat build per hero.
	/// </summary>
	public List<GDEHeroData> GetHeroOwnedByFightForce(){
		List<GDEHeroData> fromList = playerData.heroesOwned;
		List<GDEHeroData> sortedList = new List<GDEHeroData>();
		
		
		int[] arr1 = new int[fromList.Count];
		int[] arr2	= new int[fromList.Count];
		
		for (int i=0; i<fromList.Count; i++)
			arr2[i] = i;
		
		for (int i=0; i<fromList.Count; i++)
		{
			GDEHeroData itemData = fromList[i];
			arr1[i] = getHeroWithEquipFightForce(itemData.hashCode);
		}
		
		for (int i=0; i<fromList.Count; i++){
			for (int j=i+1; j<fromList.Count; j++){
				if (arr1[i] < arr1[j])
				{
					int temp	= arr1[i];
					arr1[i] = arr1[j];
					arr1[j] = temp;

					temp	 = arr2[i];
					arr2[i] = arr2[j];
					arr2[j] = temp;
				}
			}
		}
		
		for (int i=0; i<fromList.Count; i++)
		{
			sortedList.Add(fromList[arr2[i]]);
		}
		return sortedList;
	}
	
	/// <summary>
	/// Linear lookup by hashcode that returns null when no owned hero matches. Many callers here
	/// use the result without a null check, so they require an owned hashcode.
	/// </summary>
	public GDEHeroData GetHeroOwnedByHashcode( int hashcode ) {
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				return playerData.heroesOwned[i];
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Writes the hashcode into seat index, marks the hero InBattleTeam and saves the team. The
	/// index must be within the six seats. The previous occupant of the seat is not set back to
	/// idle here, which is why autoChooseKnightToBattle clears seats before filling them.
	/// </summary>
	public void SetHeroTeam( int index, int hashcode ) {
		playerData.heroesTeam[index] = hashcode;
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.InBattleTeam;
				break;
			}
		}
		playerData.Set_heroesTeam();
	}

	public int GetHeroHashcodeByTeamIndex( int index ) {
		return playerData.heroesTeam[index] ;
	}

	/// <summary>
	/// Resolves a seat to a hero id. An empty seat holds 0, which matches no hero and returns 0.
	/// </summary>
	public int GetHeroIdByTeamIndex( int index ) {
		int hashcode = playerData.heroesTeam[index] ;
		return getHeroIdByHashCode(hashcode);
	}

	/// <summary>
	/// Returns the star total lv + starNumUpgradeTimes, not the exp level; 0 for an unknown
	/// hashcode.
	/// </summary>
	public int getHeroLevelByHashcode( int hashcode ){
		int result = 0;
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				result = playerData.heroesOwned[i].lv + playerData.heroesOwned[i].starNumUpgradeTimes;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the stored state as an int, or 0 for an unknown hashcode.
	/// </summary>
	public int GetHeroState( int hashcode ) {
		int result = 0;
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				result = playerData.heroesOwned[i].state;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Empties the first seat holding this hashcode and saves the team, then sets the hero idle.
	/// The state is reset even when the hero was in no seat.
	/// </summary>
	public void removeHeroFromBattleTeam( int hashcode ) {
		for ( int i = 0 ; i < playerData.heroesTeam.Count ; i++ ) {
			if ( playerData.heroesTeam[i] == hashcode ){
				playerData.heroesTeam[i] = 0;
				playerData.Set_heroesTeam();
				break;
			}
		}

		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.Idle;
			}
		}

	}

	/// <summary>
	/// Clears the first employee slot holding the hashcode and sets the hero idle.
	/// </summary>
	public void removeHeroFromEmployeeTeam( int hashcode ) {
		if (playerData.employeeTeam.employee1Hashcode == hashcode){
			playerData.employeeTeam.employee1Hashcode = 0;
		}else if (playerData.employeeTeam.employee2Hashcode == hashcode){
			playerData.employeeTeam.employee2Hashcode = 0;
		}else if (playerData.employeeTeam.employee3Hashcode == hashcode){
			playerData.employeeTeam.employee3Hashcode = 0;
		}

		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.Idle;
			}
		}
	}


	/// <summary>
	/// Clears the hashcode from all three mine teams, not only the current mine's, then sets the
	/// hero idle.
	/// </summary>
	public void removeHeroFromDispatchTeam( int hashcode ) {

		removeHeroFromWoodTeam(hashcode);
		removeHeroFromStoneTeam(hashcode);
		removeHeroFromCopperTeam(hashcode);

		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.Idle;
			}
		}
	}

	/// <summary>
	/// Clears the first of the three slots holding the hashcode; the stone and copper versions
	/// below check in the same order.
	/// </summary>
	public void removeHeroFromWoodTeam( int hashcode ) {
		if (woodTeam.knight1Hashcode == hashcode){
			woodTeam.knight1Hashcode = 0;
		}else if (woodTeam.knight2Hashcode == hashcode){
			woodTeam.knight2Hashcode = 0;
		}else if (woodTeam.knight3Hashcode == hashcode){
			woodTeam.knight3Hashcode = 0;
		}
	}
	public void removeHeroFromStoneTeam( int hashcode ) {
		if (stoneTeam.knight1Hashcode == hashcode){
			stoneTeam.knight1Hashcode = 0;
		}else if (stoneTeam.knight2Hashcode == hashcode){
			stoneTeam.knight2Hashcode = 0;
		}else if (stoneTeam.knight3Hashcode == hashcode){
			stoneTeam.knight3Hashcode = 0;
		}
	}
	public void removeHeroFromCopperTeam( int hashcode ) {
		if (copperTeam.knight1Hashcode == hashcode){
			copperTeam.knight1Hashcode = 0;
		}else if (copperTeam.knight2Hashcode == hashcode){
			copperTeam.knight2Hashcode = 0;
		}else if (copperTeam.knight3Hashcode == hashcode){
			copperTeam.knight3Hashcode = 0;
		}
	}
	/// <summary>
	/// Puts the hero into slot index (0 to 2) of the team for SDGameManager's current mine type and
	/// marks it InDispatchTeam. An index outside 0 to 2, or another mine type, stores nothing, yet
	/// the state still changes.
	/// </summary>
	public void addToDispatchTeam( int index, int hashcode ) {
		// set hashcode
		if ( PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.WoodMine ){
			addHeroToWoodTeam( index, hashcode );
		}else if ( PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.StoneMine ){
			addHeroToStoneTeam( index, hashcode );
		}else if ( PersistentSingleton<SDGameManager>.Instance.currentMineType == SDConstants.MineType.CopperMine ){
			addHeroToCopperTeam( index, hashcode );
		}

		// set state
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.InDispatchTeam;
				break;
			}
		}
	}

	/// <summary>
	/// Index 0, 1 and 2 map to knight1Hashcode, knight2Hashcode and knight3Hashcode; other indexes
	/// are ignored. The stone and copper versions map the same way.
	/// </summary>
	public void addHeroToWoodTeam( int index, int hashcode ) {
		if ( index == 0 ){
			woodTeam.knight1Hashcode = hashcode;
		}else if ( index == 1 ){
			woodTeam.knight2Hashcode = hashcode;
		}else if ( index == 2 ){
			woodTeam.knight3Hashcode = hashcode;
		}
	}

	public void addHeroToStoneTeam( int index, int hashcode ) {
		if ( index == 0 ){
			stoneTeam.knight1Hashcode = hashcode;
		}else if ( index == 1 ){
			stoneTeam.knight2Hashcode = hashcode;
		}else if ( index == 2 ){
			stoneTeam.knight3Hashcode = hashcode;
		}
	}

	public void addHeroToCopperTeam( int index, int hashcode ) {
		if ( index == 0 ){
			copperTeam.knight1Hashcode = hashcode;
		}else if ( index == 1 ){
			copperTeam.knight2Hashcode = hashcode;
		}else if ( index == 2 ){
			copperTeam.knight3Hashcode = hashcode;
		}
	}

	public void removeHeroFromMissionTeam( int hashcode ) {
		
	}

	/// <summary>
	/// Checks the battle seats only; dispatch and employee teams are not searched.
	/// </summary>
	public bool checkHeroInTeam(int heroHashcode){
		foreach( int hash in playerData.heroesTeam){
			if (hash == heroHashcode){
				return true;
			}
		}
		return false;
	}

	#endregion

	#region Armor
	public List<GDEArmorData> GetAllArmors() {
		return playerData.armors;
	}

	/// <summary>
	/// Builds throw-away copies of the armor stacks and subtracts one piece for each hero wearing
	/// an armor of matching id and level. Copies that reach zero are dropped, and the rest can be
	/// sorted. Working on copies keeps the saved stacks unchanged. The result counts stacks, not
	/// pieces, which is what the bag checks compare with the unlocked slot count.
	/// </summary>
	public List<GDEArmorData> GetAllUnequipArmors(bool listOrder = false) {
		
		List<GDEArmorData> armorListCopy = new List<GDEArmorData>();

		for ( int i = 0 ; i < playerData.armors.Count ; i++ ) {
			// The copies get their own keys with an armorTmp prefix, so they stay separate from
			// the saved entries.
			GDEArmorData tempData = new GDEArmorData("armorTmp" + playerData.armors[i].id+"lv"+playerData.armors[i].lv);
			tempData.id = playerData.armors[i].id ;
			tempData.lv = playerData.armors[i].lv ;
			tempData.armorType = playerData.armors[i].armorType ;
			tempData.num = playerData.armors[i].num ;
			armorListCopy.Add( tempData );
		}

		// Only slots with a non-zero id count, since cleared slots hold zeros instead of null.
		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedArmor != null && heroData.equipedArmor.equipId != 0 ) {
				foreach ( GDEArmorData armorData in armorListCopy ) {
					if ( heroData.equipedArmor.equipId == armorData.id && heroData.equipedArmor.equipLv == armorData.lv ) {
						// A worn stack of 1 disappears from the list, and a stack of 3 worn once
						// shows as 2. The removal inside the foreach is followed at once by break,
						// so the enumeration does not go on over the changed list.
						if ( armorData.num > 1) {
							armorData.num --;
						}else {
							armorListCopy.Remove( armorData );
						}
						break;
					}
				}
			}
		}

		// custom sorted by attr
		if (listOrder){
			// The sort key per stack is lv × (hp + str + mp) from the armor table row with the
			// same id, so lv 2 with hp 10, str 3 and mp 1 gives 28. A stack whose id has no row
			// keeps key 0.
			List<GDEArmorData> result = new List<GDEArmorData>();

			int[] arr1 = new int[armorListCopy.Count];
			int[] arr2	= new int[armorListCopy.Count];
			
			for (int i=0; i<armorListCopy.Count; i++)
				arr2[i] = i;

			List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
			
			for (int i=0; i< armorListCopy.Count; i++)
			{
				var item = armorListCopy[i];
				for (int j = 0; j < dataList.Count; ++j) {
					Dictionary<string, string> tempItem = dataList[j];
					if ( tempItem["id"] == item.id.ToString() ){
						// for armor the huge attributes
						arr1[i] =  item.lv* (getInteger( tempItem["hp"] ) + getInteger( tempItem["str"] ) + getInteger( tempItem["mp"] ) );
						break;
					}
				}
			}
			
			// Descending exchange sort on the keys, carrying the index array along as in
			// GetHeroOwnedByLevel.
			for (int i=0; i< armorListCopy.Count; i++){
				for (int j=i+1; j< armorListCopy.Count; j++){
					if (arr1[i] < arr1[j])
					{
						int temp	= arr1[i];
						arr1[i] = arr1[j];
						arr1[j] = temp;
						
						temp	 = arr2[i];
						arr2[i] = arr2[j];
						arr2[j] = temp;
					}
				}
			}
			
			for (int i=0; i< armorListCopy.Count; i++)
			{
				result.Add(armorListCopy[arr2[i]]);
			}
			return result;
		}else{
			return armorListCopy;
		}
	}
	
	/// <summary>
	/// Same procedure as GetAllUnequipArmors, for stones. The second stone slot is processed before
	/// the first, and each worn stone removes one piece from the copy with matching id and level.
	/// </summary>
	public List<GDEStoneData> GetAllUnequipStones(bool listOrder = false) {
		List<GDEStoneData> stoneListCopy = new List<GDEStoneData>();
		for ( int i = 0 ; i < playerData.stones.Count ; i++ ) {
			GDEStoneData tempData = new GDEStoneData("stoneTmp" + playerData.stones[i].id+"lv"+playerData.stones[i].lv);
			tempData.id = playerData.stones[i].id ;
			tempData.lv = playerData.stones[i].lv ;
			tempData.num = playerData.stones[i].num ;
			tempData.stoneType = playerData.stones[i].stoneType ;
			stoneListCopy.Add( tempData );
		}

		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedStone2 != null && heroData.equipedStone2.equipId != 0 ) {
				foreach ( GDEStoneData stoneData in stoneListCopy ) {
					if ( heroData.equipedStone2.equipId == stoneData.id && heroData.equipedStone2.equipLv == stoneData.lv ) {
						if ( stoneData.num > 1) {
							stoneData.num --;
						}else {
							stoneListCopy.Remove( stoneData );
						}
						break;
					}
				}
			}
		}

		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedStone1 != null && heroData.equipedStone1.equipId != 0 ) {
				foreach ( GDEStoneData stoneData in stoneListCopy ) {
					if ( heroData.equipedStone1.equipId == stoneData.id && heroData.equipedStone1.equipLv == stoneData.lv ) {
						if ( stoneData.num > 1) {
							stoneData.num --;
						}else {
							stoneListCopy.Remove( stoneData );
						}
						break;
					}
				}
			}
		}

		// custom sorted by attr
		if (listOrder){
			List<GDEStoneData> result = new List<GDEStoneData>();
			
			int[] arr1 = new int[stoneListCopy.Count];
			int[] arr2	= new int[stoneListCopy.Count];

			for (int i=0; i<stoneListCopy.Count; i++)
				arr2[i] = i;

			List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");

			for (int i=0; i<stoneListCopy.Count; i++)
			{
				var item = stoneListCopy[i];
				for (int j = 0; j < dataList.Count; ++j) {
					Dictionary<string, string> tempItem = dataList[j];
					if ( tempItem["id"] == item.id.ToString() ){
						// for stone calcu the three attributes
						arr1[i] =  item.lv * (getInteger( tempItem["hp"] ) + getInteger( tempItem["str"] ) + getInteger( tempItem["mp"] ) );
						break;
					}
				}
			}

			for (int i=0; i<stoneListCopy.Count; i++){
				for (int j=i+1; j<stoneListCopy.Count; j++){
					if (arr1[i] < arr1[j])
					{
						int temp	= arr1[i];
						arr1[i] = arr1[j];
						arr1[j] = temp;
						
						temp	 = arr2[i];
						arr2[i] = arr2[j];
						arr2[j] = temp;
					}
				}
			}

			for (int i=0; i<stoneListCopy.Count; i++)
			{
				result.Add(stoneListCopy[arr2[i]]);
			}
			return result;
		}else{
			return stoneListCopy;
		}
	}

	/// <summary>
	/// Same procedure, for handhelds. A hero's master and slave hands each remove one piece, so a
	/// hero holding the same item in both hands takes two from its stack.
	/// </summary>
	public List<GDEHandheldData> GetAllUnequipHandheld(bool listOrder = false) {
		List<GDEHandheldData> handheldListCopy = new List<GDEHandheldData>();
		for ( int i = 0 ; i < playerData.handhelds.Count ; i++ ) {
			GDEHandheldData tempData = new GDEHandheldData("handheldTmp" + playerData.handhelds[i].id+"lv"+playerData.handhelds[i].lv);
			tempData.id = playerData.handhelds[i].id ;
			tempData.lv = playerData.handhelds[i].lv ;
			tempData.num = playerData.handhelds[i].num ;
			tempData.handheldType = playerData.handhelds[i].handheldType ;
			handheldListCopy.Add( tempData );
		}

		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedMasterHand != null && heroData.equipedMasterHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedMasterHand.equipId == handheldData.id && heroData.equipedMasterHand.equipLv == handheldData.lv ) {
						// remove the null data
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
			if ( heroData.equipedSlaveHand != null && heroData.equipedSlaveHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedSlaveHand.equipId == handheldData.id && heroData.equipedSlaveHand.equipLv == handheldData.lv ) {
						// remove the null data
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
		}

		// custom sorted by attr
		if (listOrder){
			List<GDEHandheldData> result = new List<GDEHandheldData>();
			
			int[] arr1 = new int[handheldListCopy.Count];
			int[] arr2	= new int[handheldListCopy.Count];

			for (int i=0; i<handheldListCopy.Count; i++)
				arr2[i] = i;

			List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");

			for (int i=0; i<handheldListCopy.Count; i++)
			{
				var item = handheldListCopy[i];
				for (int j = 0; j < dataList.Count; ++j) {
					Dictionary<string, string> tempItem = dataList[j];
					if ( tempItem["id"] == item.id.ToString() ){
						// for handheld calcu the three attributes
						arr1[i] = item.lv * (getInteger( tempItem["hp"] ) + getInteger( tempItem["str"] ) + getInteger( tempItem["mp"] ) );
						break;
					}
				}
			}

			for (int i=0; i< handheldListCopy.Count; i++){
				for (int j=i+1; j< handheldListCopy.Count; j++){
					if (arr1[i] < arr1[j])
					{
						int temp	= arr1[i];
						arr1[i] = arr1[j];
						arr1[j] = temp;
						
						temp	 = arr2[i];
						arr2[i] = arr2[j];
						arr2[j] = temp;
					}
				}
			}

			for (int i=0; i< handheldListCopy.Count; i++)
			{
				result.Add(handheldListCopy[arr2[i]]);
			}
			return result;
		}else{
			return handheldListCopy;
		}
	}

	/// <summary>
	/// Same as GetAllUnequipHandheld, but limited to the sword-class types from
	/// checkHandheldTypeIsSword and leaving out the starter id 9999.
	/// </summary>
	public List<GDEHandheldData> GetAllUnequipHandheldSword(bool listOrder = false) {
		List<GDEHandheldData> handheldListCopy = new List<GDEHandheldData>();
		for ( int i = 0 ; i < playerData.handhelds.Count ; i++ ) {
			if (checkHandheldTypeIsSword(playerData.handhelds[i].handheldType) && playerData.handhelds[i].id != 9999){ // 9999 同类型id的物品 都不显示
				GDEHandheldData tempData = new GDEHandheldData("handheldTmp" + playerData.handhelds[i].id+"lv"+playerData.handhelds[i].lv);
				tempData.id = playerData.handhelds[i].id ;
				tempData.lv = playerData.handhelds[i].lv ;
				tempData.num = playerData.handhelds[i].num ;
				tempData.handheldType = playerData.handhelds[i].handheldType ;
				handheldListCopy.Add( tempData );
			}
		}
		
		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedMasterHand != null && heroData.equipedMasterHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedMasterHand.equipId == handheldData.id && heroData.equipedMasterHand.equipLv == handheldData.lv ) {
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
			if ( heroData.equipedSlaveHand != null && heroData.equipedSlaveHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedSlaveHand.equipId == handheldData.id && heroData.equipedSlaveHand.equipLv == handheldData.lv ) {
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
		}

		// custom sorted by attr
		if (listOrder){
			List<GDEHandheldData> result = new List<GDEHandheldData>();
			
			int[] arr1 = new int[handheldListCopy.Count];
			int[] arr2	= new int[handheldListCopy.Count];
			
			for (int i=0; i<handheldListCopy.Count; i++)
				arr2[i] = i;
			
			List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
			
			for (int i=0; i<handheldListCopy.Count; i++)
			{
				var item = handheldListCopy[i];
				for (int j = 0; j < dataList.Count; ++j) {
					Dictionary<string, string> tempItem = dataList[j];
					if ( tempItem["id"] == item.id.ToString() ){
						// for handheld calcu the three attributes
						arr1[i] =  item.lv * (getInteger( tempItem["hp"] ) + getInteger( tempItem["str"] ) + getInteger( tempItem["mp"] ) );
						break;
					}
				}
			}
			
			for (int i=0; i< handheldListCopy.Count; i++){
				for (int j=i+1; j< handheldListCopy.Count; j++){
					if (arr1[i] < arr1[j])
					{
						int temp	= arr1[i];
						arr1[i] = arr1[j];
						arr1[j] = temp;
						
						temp	 = arr2[i];
						arr2[i] = arr2[j];
						arr2[j] = temp;
					}
				}
			}
			
			for (int i=0; i< handheldListCopy.Count; i++)
			{
				result.Add(handheldListCopy[arr2[i]]);
			}
			return result;
		}else{
			return handheldListCopy;
		}
	}
	
	/// <summary>
	/// Shield-class counterpart: shield and magic ball types, again without id 9999.
	/// </summary>
	public List<GDEHandheldData> GetAllUnequipHandheldShield(bool listOrder = false) {
		List<GDEHandheldData> handheldListCopy = new List<GDEHandheldData>();
		for ( int i = 0 ; i < playerData.handhelds.Count ; i++ ) {
			if (checkHandheldTypeIsShield(playerData.handhelds[i].handheldType) && playerData.handhelds[i].id != 9999){ // 9999 同类型id的物品 都不显示
				GDEHandheldData tempData = new GDEHandheldData("handheldTmp" + playerData.handhelds[i].id+"lv"+playerData.handhelds[i].num);
				tempData.id = playerData.handhelds[i].id ;
				tempData.lv = playerData.handhelds[i].lv ;
				tempData.num = playerData.handhelds[i].num ;
				tempData.handheldType = playerData.handhelds[i].handheldType ;
				handheldListCopy.Add( tempData );
			}
		}
		
		foreach ( GDEHeroData heroData in playerData.heroesOwned ) {
			if ( heroData.equipedMasterHand != null && heroData.equipedMasterHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedMasterHand.equipId == handheldData.id && heroData.equipedMasterHand.equipLv == handheldData.lv ) {
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
			if ( heroData.equipedSlaveHand != null && heroData.equipedSlaveHand.equipId != 0 ) {
				foreach ( GDEHandheldData handheldData in handheldListCopy ) {
					if ( heroData.equipedSlaveHand.equipId == handheldData.id && heroData.equipedSlaveHand.equipLv == handheldData.lv ) {
						if ( handheldData.num > 1) {
							handheldData.num --;
						}else {
							handheldListCopy.Remove( handheldData );
						}
						break;
					}
				}
			}
		}

		// custom sorted by attr
		if (listOrder){
			List<GDEHandheldData> result = new List<GDEHandheldData>();
			
			int[] arr1 = new int[handheldListCopy.Count];
			int[] arr2	= new int[handheldListCopy.Count];
			
			for (int i=0; i<handheldListCopy.Count; i++)
				arr2[i] = i;
			
			List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
			
			for (int i=0; i<handheldListCopy.Count; i++)
			{
				var item = handheldListCopy[i];
				for (int j = 0; j < dataList.Count; ++j) {
					Dictionary<string, string> tempItem = dataList[j];
					if ( tempItem["id"] == item.id.ToString() ){
						// for handheld calcu the three attributes
						arr1[i] =  item.lv * (getInteger( tempItem["hp"] ) + getInteger( tempItem["str"] ) + getInteger( tempItem["mp"] ) );
						break;
					}
				}
			}
			
			for (int i=0; i< handheldListCopy.Count; i++){
				for (int j=i+1; j< handheldListCopy.Count; j++){
					if (arr1[i] < arr1[j])
					{
						int temp	= arr1[i];
						arr1[i] = arr1[j];
						arr1[j] = temp;
						
						temp	 = arr2[i];
						arr2[i] = arr2[j];
						arr2[j] = temp;
					}
				}
			}
			
			for (int i=0; i< handheldListCopy.Count; i++)
			{
				result.Add(handheldListCopy[arr2[i]]);
			}
			return result;
		}else{
			return handheldListCopy;
		}
	}

	public List<GDEHandheldData> GetAllHandHelds() {
		return playerData.handhelds;
	}
	
	public List<GDEStoneData> GetAllStones() {
		return playerData.stones;
	}

	/// <summary>
	/// Counts unequipped stacks across the three categories, not individual pieces.
	/// </summary>
	public int getEquipNumUnequiped(){
		int result = 0;
		result += GetAllUnequipArmors().Count;
		result += GetAllUnequipHandheld().Count;
		result += GetAllUnequipStones().Count;
		return result;
	}

	/// <summary>
	/// Returns at most three unowned relics, the first ones in list order.
	/// </summary>
	public List<GDERelicData> getRelicsNotOwned(){
		List<GDERelicData> result = new List<GDERelicData>();
		int counter = 3;

		for ( int i = 0; i < playerData.relics.Count ; i++ ) {
			GDERelicData itemData = playerData.relics[i];
			if (!itemData.isOwned){
				result.Add(itemData);
				counter--;
				if (counter <= 0){
					break;
				}
			}
		}
		return result;
	}

	public List<GDERelicData> getRelicsOwned(){
		List<GDERelicData> result = new List<GDERelicData>();
		
		for ( int i = 0; i < playerData.relics.Count ; i++ ) {
			GDERelicData itemData = playerData.relics[i];
			if (itemData.isOwned){
				result.Add(itemData);
			}
		}
		return result;
	}

	/// <summary>
	/// Marks each relic with this id as owned; the list is not re-saved here.
	/// </summary>
	public void setRelicOwned( int id ){
		foreach ( var item in playerData.relics) {
			if( item.id == id){
				item.isOwned = true ;
			}
		}
	}

	#endregion

	#region reset Data
	/// <summary>
	/// Resets progress: coins go to 0 and only fresh copies of the three strongest heroes are kept.
	/// Equipment, potions and materials are emptied, and building, league, forge, target, NPC, job
	/// and bag-size data are reset. Gems, elf stones, relics and achievement counters are not
	/// touched here.
	/// </summary>
	public void resetPlayerData(){
		PersistentSingleton<SDDataManager>.Instance.SetCoin( 0 );
		// SetCoin does not notify, so the change is posted here.
		NotificationCenter.DefaultCenter.PostNotification(this,"CoinsNumberChanged");

		clearKnights ( );
		clearEquipments ( );
		clearPotions ();
		clearMaterials ( );
		clearBuildings ( );

		// do building activities
		PlayerPrefs.SetInt("RefreshEmployersOnce",1);
	}

	/// <summary>
	/// The three strongest heroes are picked before the list is cleared, because the ranking needs
	/// the owned records; each of the six rank queries re-sorts the whole list. Each hero is then
	/// re-created by id at exp 0 with a new hashcode. Only the id and the upgrade count are passed
	/// on. With fewer than three heroes the missing ranks yield id 0, which addHeroReborn skips.
	/// </summary>
	public void clearKnights (  ){
		// fight force order
		int heroOrder1 = getHeroOwnedByPower(1);
		int heroOrder2 = getHeroOwnedByPower(2);
		int heroOrder3 = getHeroOwnedByPower(3);

		// star up order by power
		int heroStarNumUpgradeOrder1 = getHeroStarNumUpgradeTimesByPower(1);
		int heroStarNumUpgradeOrder2 = getHeroStarNumUpgradeTimesByPower(2);
		int heroStarNumUpgradeOrder3 = getHeroStarNumUpgradeTimesByPower(3);

		// reset owned list
		playerData.heroesOwned.Clear();
		playerData.Set_heroesOwned();

		// refind the knights order by fight force 
		// add initial 3 knights
		addHeroReborn(heroOrder1,heroStarNumUpgradeOrder1);
		addHeroReborn(heroOrder2,heroStarNumUpgradeOrder2);
		addHeroReborn(heroOrder3,heroStarNumUpgradeOrder3);

		// reset team
		playerData.heroesTeam.Clear();
		// The team is rebuilt as six empty seats, since the old hashcodes no longer exist.
		for ( int i = 0 ; i < 6 ; i++ ) {
			playerData.heroesTeam.Add( 0 );
		}
		playerData.Set_heroesTeam();
	}

	// get a knight uniq hashcode
	public int getKnightUniqHashcode( string uniqueHashStr ){
		// generate hashcode
		int uniqueHashcode = uniqueHashStr.GetHashCode();

		// Hashes the given string with string.GetHashCode. If an owned hero already has that
		// value, the value plus 1 is returned.
		bool equiped = false;
		// judge if the hashcode in list?
		foreach(var item in playerData.heroesOwned){
			if(item.hashCode == uniqueHashcode){
				equiped = true;
				break;
			}
		}

		if(equiped){
			// 相同的Hash code， 操作的太快了
			Debug.Log("=====Hashcode exist!=====");
			uniqueHashcode ++;
		}

		return uniqueHashcode;
	}

	/// <summary>
	/// Creates a new owned hero of the given id at exp 0. It computes base stats with no upgrades,
	/// applies relics, derives fight force at the level for exp 0, and stores the hero through
	/// setHeroOwned with the given upgrade count. Ids of 0 or below do nothing, which is how
	/// clearKnights skips missing ranks.
	/// </summary>
	public void addHeroReborn(int currentSelectHeroId,int starNumUpgradeTimes){

		// initial the variable
		if (_hero == null){
			gameObject.AddComponent<SDBasicProperty> ();
			_hero = GetComponent<SDBasicProperty> ();
		}

		if (currentSelectHeroId <= 0) {
			return;
		}

		int heroID = currentSelectHeroId ;

		int exp = 0 ;
		int heroCareer = heroID / 100000 ;
		// The hash input is the current time text followed by the id. Two heroes of one id created
		// within the same second get the same text, and getKnightUniqHashcode then adds 1.
		string uniqueHashStr = getMyCurrTime().ToString() + currentSelectHeroId.ToString();

		int hashCode = getKnightUniqHashcode (uniqueHashStr);

		// min ro knight data
		ROHeroData rHeroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroID,0);
		// Stats are built with starNumUpgradeTimes 0, while the record stores the passed upgrade
		// count, so the saved fight force reflects base stats only.
		int lv = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(exp);

		_hero.initHeroData ((SDConstants.CareerType)heroCareer,lv,rHeroData.starNum,
		                   rHeroData.hp, rHeroData.str, rHeroData.def
		                   , rHeroData.speed, rHeroData.cri, rHeroData.criDmg, rHeroData.dodge, rHeroData.dmgReduction, rHeroData.dmgReflection
		                   , rHeroData.goldRate,rHeroData.mgDamage ,rHeroData.mgRate, rHeroData.mp, rHeroData.hpRegenPerTurn
		                   , rHeroData.heroid, rHeroData.name);
		
		// add relics
		_hero.addRelicEffect ();

		int totalFightForce = getKnightPower( _hero.HP, _hero.STR, _hero.MGDamage, _hero.MP, lv);
		
		PersistentSingleton<SDDataManager>.Instance.setHeroOwned(heroID,_hero.LEVEL,exp,hashCode,_hero.Name,totalFightForce,starNumUpgradeTimes);
	}

	// key is by hashcode
	public int getHeroOwnedByPower( int order ) {
		// order is a 1-based rank by fight force. Returns the hero id, not the hashcode, at that
		// rank, or 0 when fewer heroes are owned. Each call re-sorts the whole list.
		int result = 0;
		List<GDEHeroData> list = GetHeroOwnedByFightForce();
		if (list != null && list.Count >= order ) {
			result = list[order-1].id;
		}
		
		return result;
	}

	/// <summary>
	/// Same ranking as getHeroOwnedByPower, returning the upgrade count at that rank, or 0.
	/// </summary>
	public int getHeroStarNumUpgradeTimesByPower( int order ) {
		int result = 0;
		List<GDEHeroData> list = GetHeroOwnedByFightForce();
		if (list != null && list.Count >= order ) {
			result = list[order-1].starNumUpgradeTimes;
		}
		
		return result;
	}

	/// <summary>
	/// Resets dispatch, league, decorations, forge, targets, NPCs, jobs and the five bag-slot
	/// counts through the generated Reset_ methods.
	/// </summary>
	public void clearBuildings () {
		playerData.Reset_dispatch();
		
		playerData.Reset_league();

		playerData.Reset_decorations();
		
		playerData.Reset_forge();

		playerData.Reset_targets();

		playerData.Reset_npcs();
		
		playerData.Reset_jobs();

		playerData.Reset_handheldUnlockedNum();
		playerData.Reset_armorUnlockedNum();
		playerData.Reset_stoneUnlockedNum();
		playerData.Reset_potionUnlockedNum();
		playerData.Reset_materialUnlockedNum();
	}
	
	public void clearMaterials () {
		playerData.materials.Clear();
		playerData.Set_materials();
	}
	
	public void clearPotions () {
		playerData.potions.Clear ();
		playerData.Set_potions ();
	}
	
	public void clearEquipments () {
		playerData.armors.Clear();
		playerData.Set_armors();
		playerData.handhelds.Clear();
		playerData.Set_handhelds();
		playerData.stones.Clear();
		playerData.Set_stones();
	}
	#endregion

	#region Hero Team

	// check if hero team is empty
	public bool checkIFHeroTeamEmpty(){
		
		// True when every seat holds 0, including when the team list is empty.
		List<int> heroTeam = PersistentSingleton<SDDataManager>.Instance.GetHeroTeam();
		
		bool isHeroTeamEmpty = true;
		foreach (int i in heroTeam) {
			if (i != 0) {
				isHeroTeamEmpty = false;
				break;
			}
		}
		
		return isHeroTeamEmpty;
	}

	// get employee team
	public GDEEmployeeTeamData getEmployeeTeam(){
		return playerData.employeeTeam;
	}

	// add the knights as employee
	public void addToEmployeeTeam( int index, int hashcode ) {
		// Index 0 to 2 picks the employee slot. The hero is marked InEmployeeTeam even for other
		// indexes, where no slot is written.
		if(index == 0){
			playerData.employeeTeam.employee1Hashcode = hashcode;
		}else if(index == 1){
			playerData.employeeTeam.employee2Hashcode = hashcode;
		}else if(index == 2){
			playerData.employeeTeam.employee3Hashcode = hashcode;
		}

		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {
			if ( playerData.heroesOwned[i].hashCode == hashcode ){
				playerData.heroesOwned[i].state = (int)SDConstants.HeroState.InEmployeeTeam;
				break;
			}
		}
	}
	#endregion

	#region Hire 
	/// <summary>
	/// Returns the hero type id for a hashcode, or 0 when the hashcode is not owned.
	/// </summary>
	public int getHeroIdByHashCode( int hashCode) {
		for ( int i = 0 ; i < playerData.heroesOwned.Count ; i++ ) {

			if ( playerData.heroesOwned[i].hashCode == hashCode ){
				return playerData.heroesOwned[i].id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Thin wrapper that recomputes full fight force, including the achievement update inside
	/// getHeroWithEquipFightForce.
	/// </summary>
	public int getFightForceByHashcode( int hashCode) {
		int result = 0;

		result = getHeroWithEquipFightForce( hashCode );
		return result;
	}

	/// <summary>
	/// The hire count is the number of owned heroes.
	/// </summary>
	public int getCurrentHireNum(){
		return playerData.heroesOwned.Count;
	}

	public void setMaxKnightHireNum( int num ){
		playerData.league.maxKnightNum = num;
	}

	public void changeMaxKnightHireNum( int num ){
		playerData.league.maxKnightNum += num;
	}

	public int getMaxKnightHireNum(){
		return playerData.league.maxKnightNum;
	}

	public int getMaxKnightLevel(){
		return playerData.league.maxKnightHireLevel;
	}

	/// <summary>
	/// Lists the careers whose unlock level is non-zero, in the fixed order Soldier, Mage, Priest,
	/// Archer, Paladin, Thief, Tramp, Elf, Angel.
	/// </summary>
	public List<int> getUnlockedCareers(){
		
		List<int> result = new List<int>();
		
		if (playerData.league.unlockLvSoldier != 0) result.Add((int)SDConstants.CareerType.Soldier);
		if (playerData.league.unlockLvMage != 0) result.Add((int)SDConstants.CareerType.Mage);
		if (playerData.league.unlockLvPriest != 0) result.Add((int)SDConstants.CareerType.Priest);
		if (playerData.league.unlockLvArcher != 0) result.Add((int)SDConstants.CareerType.Archer);
		if (playerData.league.unlockLvPaladin != 0) result.Add((int)SDConstants.CareerType.Paladin);
		if (playerData.league.unlockLvThief != 0) result.Add((int)SDConstants.CareerType.Thief);
		if (playerData.league.unlockLvTramp != 0) result.Add((int)SDConstants.CareerType.Tramp);
		if (playerData.league.unlockLvElf != 0) result.Add((int)SDConstants.CareerType.Elf);
		if (playerData.league.unlockLvAngel != 0) result.Add((int)SDConstants.CareerType.Angel);
		
		return result;
	}

	/// <summary>
	/// Unlock level for a career index; 0 for a locked career or an index outside the enum cases.
	/// </summary>
	public int getMaxCareerLv(int careerIndex){
		if (careerIndex == (int)SDConstants.CareerType.Soldier){
			return playerData.league.unlockLvSoldier;
		}else if (careerIndex == (int)SDConstants.CareerType.Mage){
			return playerData.league.unlockLvMage;
		}else if (careerIndex == (int)SDConstants.CareerType.Priest){
			return playerData.league.unlockLvPriest;
		}else if (careerIndex == (int)SDConstants.CareerType.Archer){
			return playerData.league.unlockLvArcher;
		}else if (careerIndex == (int)SDConstants.CareerType.Paladin){
			return playerData.league.unlockLvPaladin;
		}else if (careerIndex == (int)SDConstants.CareerType.Thief){
			return playerData.league.unlockLvThief;
		}else if (careerIndex == (int)SDConstants.CareerType.Tramp){
			return playerData.league.unlockLvTramp;
		}else if (careerIndex == (int)SDConstants.CareerType.Elf){
			return playerData.league.unlockLvElf;
		}else if (careerIndex == (int)SDConstants.CareerType.Angel){
			return playerData.league.unlockLvAngel;
		}
		return 0;
	}

	/// <summary>
	/// Localized career names. Thief and Tramp are looked up under the keys Theft and Vagrant, and
	/// an unknown index returns an empty string.
	/// </summary>
	public string getCareerStr(int careerIndex){
		string result = string.Empty;
		
		if (careerIndex == (int)SDConstants.CareerType.Soldier){
			result = SDGameManager.T("Soldier");
		}else if (careerIndex == (int)SDConstants.CareerType.Mage){
			result = SDGameManager.T("Mage");
		}else if (careerIndex == (int)SDConstants.CareerType.Priest){
			result = SDGameManager.T("Priest");
		}else if (careerIndex == (int)SDConstants.CareerType.Archer){
			result = SDGameManager.T("Archer");
		}else if (careerIndex == (int)SDConstants.CareerType.Paladin){
			result = SDGameManager.T("Paladin");
		}else if (careerIndex == (int)SDConstants.CareerType.Thief){
			result = SDGameManager.T("Theft");
		}else if (careerIndex == (int)SDConstants.CareerType.Tramp){
			result = SDGameManager.T("Vagrant");
		}else if (careerIndex == (int)SDConstants.CareerType.Elf){
			result = SDGameManager.T("Elf");
		}else if (careerIndex == (int)SDConstants.CareerType.Angel){
			result = SDGameManager.T("Angel");
		}
		
		return result;
	}

	// set hirer state
	public void setEmployer( int employerIndex,int id,int lv,int exp,bool isHired){
		// Overwrites the zero-based employer slot, so index 0 is key Employer1; an unknown index
		// changes nothing.
		foreach( GDEEmployerData employerData in playerData.employers ){
			if ( employerData.Key == ("Employer" + (employerIndex + 1))){
				employerData.employerId = id ;
				employerData.employerLv = lv ;
				employerData.employerExp = exp ;
				employerData.isHired = isHired ;
				break;
			}
		}
	}
	// set hirer state
	public void setEmployerHired( int employerIndex){
		foreach( GDEEmployerData employerData in playerData.employers ){
			if ( employerData.Key == ("Employer" + (employerIndex + 1))){
				employerData.isHired = true ;
				break;
			}
		}
	}
	// get hirer title
	public GDEEmployerData getEmployer( int employerIndex ){
		
		// Returns null when no slot has the key, so callers check before use.
		foreach( GDEEmployerData employerData in playerData.employers ){
			if ( employerData.Key == ("Employer" + (employerIndex + 1))){
				return employerData;
			}
		}

		return null;
	}

	// set npc state
	public void setNpcState( int npcIndex,SDConstants.NPCState state){
		// NPC slots are found by key NPC<index+1>; an unknown index is ignored.
		foreach( GDENpcData employerData in playerData.npcs ){
			if ( employerData.Key == ("NPC" + (npcIndex + 1))){
				employerData.state = (int)state ;
				break;
			}
		}
	}

	// get npc
	public List<GDENpcData> getNpcs(){

		return playerData.npcs;
	}

	/// <summary>
	/// Idle is returned for an index with no NPC slot.
	/// </summary>
	public SDConstants.NPCState getNpcState( int npcIndex ){
		
		SDConstants.NPCState result = SDConstants.NPCState.Idle;

		foreach( GDENpcData employerData in playerData.npcs ){
			if ( employerData.Key == ("NPC" + (npcIndex + 1))){
				result = (SDConstants.NPCState)employerData.state;
				break;
			}
		}

		return result;
	}

	// set target id
	public void setNpcTargetId( int npcIndex,int targetId){
		foreach( GDENpcData employerData in playerData.npcs ){
			if ( employerData.Key == ("NPC" + (npcIndex + 1))){
				employerData.targetId  = targetId;
				break;
			}
		}
	}

	/// <summary>
	/// Overwrites the zero-based store slot keyed Good&lt;index+1&gt;.
	/// </summary>
	public void setGood( int goodIndex,int id,int type,bool isSold){
		foreach( GDEGoodData goodData in playerData.goods ){
			if ( goodData.Key == ("Good" + (goodIndex + 1))){
				goodData.id = id;
				goodData.goodType = type;
				goodData.isSold = isSold;
				break;
			}
		}
	}

	public void setGoodSold( int goodIndex){
		foreach( GDEGoodData goodData in playerData.goods ){
			if ( goodData.Key == ("Good" + (goodIndex + 1))){
				goodData.isSold =  true;
				break;
			}
		}
	}

	// get good
	public GDEGoodData getGood( int goodIndex ){
		
		// Returns null when the index has no slot.
		foreach( GDEGoodData goodData in playerData.goods ){
			if ( goodData.Key == ("Good" + (goodIndex + 1))){
				return goodData;
			}
		}
		return null;
	}

	// check if hirer is empty
	public bool checkIfEmployersIsEmpty(){
		// True only when every employer slot is hired, or when there are none, meaning no
		// candidate is left to hire.
		bool result = true;
		foreach( GDEEmployerData employerData in playerData.employers ){
			if (!employerData.isHired){
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// True while owned heroes are fewer than the league capacity; with capacity 3 and 3 heroes
	/// owned it is false.
	/// </summary>
	public bool checkIfCanHireKnight(){
		if (getMaxKnightHireNum() - getCurrentHireNum () >0){
			return true;
		}
		return false;
	}
	#endregion

	#region building

	public int getDecoWallLv(){
		return playerData.decorations.WallLv;
	}
	
	/// <summary>
	/// Raises the level by one and adds the new level to the castle exp. From level 0, n upgrades
	/// of one building therefore give 1 + 2 + … + n exp, and going from 2 to 3 adds 3. The other
	/// building upgrades below follow the same rule.
	/// </summary>
	public void upgradeDecoWallLv(){
		playerData.decorations.WallLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.WallLv);
	}

	public int getDecoGardenLv(){
		return playerData.decorations.GardenLv;
	}
	
	public void upgradeDecoGardenLv(){
		playerData.decorations.GardenLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.GardenLv);
	}

	public int getDecoCongressHallLv(){
		return playerData.decorations.CongressHallLv;
	}
	
	public void upgradeDecoCongressHallLv(){
		playerData.decorations.CongressHallLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.CongressHallLv);
	}

	public int getDecoKnightResidenceLv(){
		return playerData.decorations.KnightResidenceLv;
	}
	
	public void upgradeDecoKnightResidenceLv(){
		playerData.decorations.KnightResidenceLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.KnightResidenceLv);
	}

	public int getDecoKnightRestaurantLv(){
		return playerData.decorations.KnightRestaurantLv;
	}
	
	public void upgradeDecoKnightRestaurantLv(){
		playerData.decorations.KnightRestaurantLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.KnightRestaurantLv);
	}

	public int getDecoAltarLv(){
		return playerData.decorations.AltarLv;
	}
	
	public void upgradeDecoAltarLv(){
		playerData.decorations.AltarLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.AltarLv);
	}

	public int getDecoStableLv(){
		return playerData.decorations.StableLv;
	}
	
	public void upgradeDecoStableLv(){
		playerData.decorations.StableLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.StableLv);
	}

	public int getDecoUtilityRoomLv(){
		return playerData.decorations.UtilityRoomLv;
	}
	
	public void upgradeDecoUtilityRoomLv(){
		playerData.decorations.UtilityRoomLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.UtilityRoomLv);
	}

	public int getDecoMageHallLv(){
		return playerData.decorations.MageHallLv;
	}
	
	public void upgradeDecoMageHallLv(){
		playerData.decorations.MageHallLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.MageHallLv);
	}

	public int getDecoTheaterLv(){
		return playerData.decorations.TheaterLv;
	}
	
	public void upgradeDecoTheaterLv(){
		playerData.decorations.TheaterLv ++;
		// add main castle exp
		addMainCastleExp(playerData.decorations.TheaterLv);
	}
	// main level
	public int getMainCastleLevel(){
		// get
		GameDataEditor.GDEDecorationData data = playerData.decorations;
		// Returns castleLv from the first decoration row whose cumulative allExp exceeds the
		// stored castle exp. When exp reaches every row it returns 30. Example: with allExp 10,
		// 30, 60 for castle levels 1, 2, 3, exp 25 gives level 2.
		int result = 30;

		// read the exp
		int exp = data.MainCastleExp;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			
			if ( getInteger( dec["allExp"] ) > exp ){
				result = getInteger( dec["castleLv"] );
				break;
			}
		}
		
		return result;
	}

	// the exp not allocated
	public int getMainCastleNextLevelCurrExp(){
		// get
		GameDataEditor.GDEDecorationData data = playerData.decorations;
		int result = 0;

		// read the exp
		int exp = data.MainCastleExp;

		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];

			if ( getInteger( dec["allExp"] ) > exp ){
				
				// Progress into the current level is exp minus the previous row's allExp, or minus
				// 0 for the first row. With the rows above, exp 25 gives 25 − 10 = 15. Exp beyond
				// the table gives 0.
				int reqExp = i > 0 ? getInteger(dataList[i-1]["allExp"]) : 0 ;

				result = exp - reqExp ;
				
				break;
			}
		}

		return result;
	}

	public int getMainCastleNextLevelReqExp(){
		// get
		GameDataEditor.GDEDecorationData data = playerData.decorations;
		int result = 0;

		// read the exp
		int exp = data.MainCastleExp;

		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("decoration");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			
			if ( getInteger( dec["allExp"] ) > exp ){
				
				// The reqExp column of the same row, which is the exp needed within this level; 0
				// past the end of the table.
				result = getInteger( dec["reqExp"] ) ;
				
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Adds castle exp; the building upgrades above pass their new level.
	/// </summary>
	public void addMainCastleExp( int val ){
		GameDataEditor.GDEDecorationData data = playerData.decorations;
		
		data.MainCastleExp += val ;
	}

	// career unlocked
	public int getUnlockedSoldierLv(){
		// Career unlock levels are read and written directly; the setters below accept any value,
		// and checkCareerUnlocked only calls them with higher levels.
		return playerData.league.unlockLvSoldier;
	}

	public void setUnlockedSoldierLv( int lv ){
		playerData.league.unlockLvSoldier = lv ;
	}

	public int getUnlockedMageLv(){
		return playerData.league.unlockLvMage;
	}

	public void setUnlockedMageLv( int lv ){
		playerData.league.unlockLvMage = lv ;
	}

	public int getUnlockedPriestLv(){
		return playerData.league.unlockLvPriest;
	}
	
	public void setUnlockedPriestLv( int lv ){
		playerData.league.unlockLvPriest = lv ;
	}
	public int getUnlockedArcherLv(){
		return playerData.league.unlockLvArcher;
	}
	
	public void setUnlockedArcherLv( int lv ){
		playerData.league.unlockLvArcher = lv ;
	}
	public int getUnlockedPaladinLv(){
		return playerData.league.unlockLvPaladin;
	}
	
	public void setUnlockedPaladinLv( int lv ){
		playerData.league.unlockLvPaladin = lv ;
	}
	public int getUnlockedThiefLv(){
		return playerData.league.unlockLvThief;
	}
	
	public void setUnlockedThiefLv( int lv ){
		playerData.league.unlockLvThief = lv ;
	}
	public int getUnlockedTrampLv(){
		return playerData.league.unlockLvTramp;
	}
	
	public void setUnlockedTrampLv( int lv ){
		playerData.league.unlockLvTramp = lv ;
	}
	public int getUnlockedElfLv(){
		return playerData.league.unlockLvElf;
	}
	
	public void setUnlockedElfLv( int lv ){
		playerData.league.unlockLvElf = lv ;
	}
	public int getUnlockedAngelLv(){
		return playerData.league.unlockLvAngel;
	}
	
	public void setUnlockedAngelLv( int lv ){
		playerData.league.unlockLvAngel = lv ;
	}

	/// <summary>
	/// Scans the CareerUnlock table, which is not cached. For each row whose ten building
	/// requirements are met by the current building levels, it raises that row's career unlock
	/// level to the row's level column when that is higher. A row that is no longer met does not
	/// lower a level already set. Columns are looked up by the exact header text shown, so a
	/// missing header makes the dictionary lookup throw.
	/// </summary>
	public void checkCareerUnlocked(){
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("CareerUnlock");
		for (int i = 0; i < dataList.Count; ++i) {
			Dictionary<string, string> item = dataList[i];

			int wallReq = getInteger ( item ["城墙"] );
			int gardenReq = getInteger ( item ["花园"] );
			int hallReq = getInteger ( item ["议会大厅"] );
			int resReq = getInteger ( item ["骑士住所"] );
			int resReq2 = getInteger ( item ["骑士餐厅"] );
			int altarReq = getInteger ( item ["祭坛"] );
			int stableReq = getInteger ( item ["马厩"] );
			int utilityReq = getInteger ( item ["杂物室"] );
			int mageHallReq = getInteger ( item ["魔法师大厅"] );
			int theaterReq = getInteger ( item ["剧院"] );
			
			bool isUnlocked = checkCareerUnlockLv (wallReq, gardenReq, hallReq, resReq, resReq2, altarReq, stableReq, utilityReq, mageHallReq, theaterReq);

			int neededLv = getInteger ( item ["等级"] ) ;

			// The career column text selects which unlock-level setter the branch calls; text
			// matching none of the nine branches is ignored.
			if ( isUnlocked) {
				// warrior set
				if(item["职业"] == "战士"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedSoldierLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedSoldierLv( neededLv );
					}
				}else if(item["职业"] == "法师"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedMageLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedMageLv( neededLv );
					}
				}else if(item["职业"] == "牧师"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedPriestLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedPriestLv( neededLv );
					}
				}else if(item["职业"] == "弓箭手"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedArcherLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedArcherLv( neededLv );
					}
				}else if(item["职业"] == "圣骑士"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedPaladinLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedPaladinLv( neededLv );
					}
				}else if(item["职业"] == "盗贼"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedThiefLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedThiefLv( neededLv );
					}
				}else if(item["职业"] == "流浪汉"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedTrampLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedTrampLv( neededLv );
					}
				}else if(item["职业"] == "精灵"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedElfLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedElfLv( neededLv );
					}
				}else if(item["职业"] == "天使"){
					if( neededLv > PersistentSingleton<SDDataManager>.Instance.getUnlockedAngelLv()){
						PersistentSingleton<SDDataManager>.Instance.setUnlockedAngelLv( neededLv );
					}
				}
			}
		}

	}

	/// <summary>
	/// True only when each requirement is at or below the matching building's current level. A
	/// requirement of 0 is met by any building at level 0 or above.
	/// </summary>
	public bool checkCareerUnlockLv(int reqWall, int reqGarden, int reqCongressHall, 
	                                int reqKnightResidence, int reqKnightRestaurant, int reqAltar, int reqStable, int reqUtilityRoom, int reqMageHall,
	                                int reqTheater){

		if (reqWall <= PersistentSingleton<SDDataManager>.Instance.getDecoWallLv()
			&& reqGarden <= PersistentSingleton<SDDataManager>.Instance.getDecoGardenLv()
			&& reqCongressHall <= PersistentSingleton<SDDataManager>.Instance.getDecoCongressHallLv()
			&& reqKnightResidence <= PersistentSingleton<SDDataManager>.Instance.getDecoKnightResidenceLv()
			&& reqKnightRestaurant <= PersistentSingleton<SDDataManager>.Instance.getDecoKnightRestaurantLv()
			&& reqAltar <= PersistentSingleton<SDDataManager>.Instance.getDecoAltarLv()
			&& reqStable <= PersistentSingleton<SDDataManager>.Instance.getDecoStableLv()
			&& reqUtilityRoom <= PersistentSingleton<SDDataManager>.Instance.getDecoUtilityRoomLv()
			&& reqMageHall <= PersistentSingleton<SDDataManager>.Instance.getDecoMageHallLv()
			&& reqTheater <= PersistentSingleton<SDDataManager>.Instance.getDecoTheaterLv()
		){
			return true;
		}else{
			return false;
		}
	}

	// dispatch
	public int getWoodNum(){
		return playerData.dispatch.WoodNum;
	}

	/// <summary>
	/// Adds val unless the sum would overflow int; negative values subtract. The stone and copper
	/// versions below work the same way.
	/// </summary>
	public void changeWoodNum( int val ){
		if(val <= (int.MaxValue - playerData.dispatch.WoodNum)){
			playerData.dispatch.WoodNum += val;
		}
	}

	/// <summary>
	/// Index 0 to 2 reads the matching knight slot; other indexes give 0, meaning empty.
	/// </summary>
	public int getWoodTeamHashcodeByIndex( int index ){
		int result = 0;
		if ( index == 0){
			result = woodTeam.knight1Hashcode;
		}else if ( index == 1){
			result = woodTeam.knight2Hashcode;
		}else if ( index == 2){
			result = woodTeam.knight3Hashcode;
		}
		return result;
	}

	/// <summary>
	/// Sums full fight force over the filled slots. Each non-zero slot must hold an owned hashcode,
	/// because getHeroWithEquipFightForce reads the hero record without a null check. The stone and
	/// copper teams below are summed the same way.
	/// </summary>
	public int getWoodTeamFightForce(){
		int result = 0;
		if ( getWoodTeamHashcodeByIndex( 0 ) != 0){
			result += getFightForceByHashcode( getWoodTeamHashcodeByIndex( 0 ) );
		}
		if ( getWoodTeamHashcodeByIndex( 1 ) != 0){
			result += getFightForceByHashcode( getWoodTeamHashcodeByIndex( 1 ) );
		}
		if ( getWoodTeamHashcodeByIndex( 2 ) != 0){
			result += getFightForceByHashcode( getWoodTeamHashcodeByIndex( 2 ) );
		}
		return result;
	}

	public int getStoneNum(){
		return playerData.dispatch.StoneNum;
	}

	public void changeStoneNum( int val ){
		if(val <= (int.MaxValue - playerData.dispatch.StoneNum)){
			playerData.dispatch.StoneNum += val;
		}
	}

	public int getStoneTeamHashcodeByIndex( int index ){
		int result = 0;
		if ( index == 0){
			result = stoneTeam.knight1Hashcode;
		}else if ( index == 1){
			result = stoneTeam.knight2Hashcode;
		}else if ( index == 2){
			result = stoneTeam.knight3Hashcode;
		}
		return result;
	}
	
	public int getStoneTeamFightForce(){
		int result = 0;
		if ( getStoneTeamHashcodeByIndex( 0 ) != 0){
			result += getFightForceByHashcode( getStoneTeamHashcodeByIndex( 0 ) );
		}
		if ( getStoneTeamHashcodeByIndex( 1 ) != 0){
			result += getFightForceByHashcode( getStoneTeamHashcodeByIndex( 1 ) );
		}
		if ( getStoneTeamHashcodeByIndex( 2 ) != 0){
			result += getFightForceByHashcode( getStoneTeamHashcodeByIndex( 2 ) );
		}
		return result;
	}

	public int getCopperNum(){
		return playerData.dispatch.CopperNum;
	}

	public void changeCopperNum( int val ){
		if(val <= (int.MaxValue - playerData.dispatch.CopperNum)){
			playerData.dispatch.CopperNum += val;
		}
	}

	public int getCopperTeamHashcodeByIndex( int index ){
		int result = 0;
		if ( index == 0){
			result = copperTeam.knight1Hashcode;
		}else if ( index == 1){
			result = copperTeam.knight2Hashcode;
		}else if ( index == 2){
			result = copperTeam.knight3Hashcode;
		}
		return result;
	}

	public int getCopperTeamFightForce(){
		int result = 0;
		if ( getCopperTeamHashcodeByIndex( 0 ) != 0){
			result += getFightForceByHashcode( getCopperTeamHashcodeByIndex( 0 ) );
		}
		if ( getCopperTeamHashcodeByIndex( 1 ) != 0){
			result += getFightForceByHashcode( getCopperTeamHashcodeByIndex( 1 ) );
		}
		if ( getCopperTeamHashcodeByIndex( 2 ) != 0){
			result += getFightForceByHashcode( getCopperTeamHashcodeByIndex( 2 ) );
		}
		return result;
	}

	public int getWoodMineLv(){
		return playerData.dispatch.WoodMineLv;
	}

	/// <summary>
	/// Mine levels grow by one per call; no upper bound is applied here.
	/// </summary>
	public void upgradeWoodMineLv(  ){
		playerData.dispatch.WoodMineLv ++ ;
	}

	public int getStoneMineLv(){
		return playerData.dispatch.StoneMineLv;
	}

	public void upgradeStoneMineLv(  ){
		playerData.dispatch.StoneMineLv ++ ;
	}

	public int getCopperMineLv(){
		return playerData.dispatch.CopperMineLv;
	}

	public void upgradeCopperMineLv(  ){
		playerData.dispatch.CopperMineLv ++ ;
	}

	/// <summary>
	/// Fixed cap of 8 hours, used by getOfflineSeconds.
	/// </summary>
	public int getMaxOfflineBonusHours(){
		// set max
		int result = 8;
		return result;
	}

	/// <summary>
	/// Seconds since the time stored under lastDispatchCalculateTime, measured with getMyCurrTime.
	/// When nothing is stored the default is the current time, so the result is 0.
	/// </summary>
	public int getOfflineSeconds() {
		int result = 0;

		string lastChangeDateStr = PlayerPrefs.GetString("lastDispatchCalculateTime", getMyCurrTime().ToString());
		// Convert.ToDateTime parses with the current culture, and text it cannot read throws
		// FormatException.
		DateTime lastChangeDate = System.Convert.ToDateTime(lastChangeDateStr);
		
		DateTime currDate = getMyCurrTime();
		
		// Converting both dates to tick spans and subtracting them gives the elapsed time.
		TimeSpan lastts =new TimeSpan(lastChangeDate.Ticks);
		TimeSpan currts =new TimeSpan(currDate.Ticks);
		
		TimeSpan totalts =currts.Subtract(lastts);

		int maxHours = PersistentSingleton<SDDataManager>.Instance.getMaxOfflineBonusHours();
		// This caps at maxHours * 3600 seconds, 28800 for 8 hours. A saved time later than now
		// counts as zero.
		if( totalts.TotalSeconds > 3600 * maxHours){
			result = 3600 * maxHours ;
		}else{
			result = Mathf.Max(0, (int)totalts.TotalSeconds);
		}
		return result;
	}

	/// <summary>
	/// Production rate equals the mine level once the player has passed level 1. Stone needs pass
	/// level 5 and copper pass level 10. Below the threshold, or at mine level 0, the rate is 0.
	/// </summary>
	public int getWoodMineSpeed(){
		int result = 0;

		if(PersistentSingleton<SDDataManager> .Instance.GetMaxPassLevel() >= 1 && getWoodMineLv() != 0){
			result = getWoodMineLv();
		}

		return result;
	}

	public int getStoneMineSpeed(){
		int result = 0;

		if(PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 5 && getStoneMineLv() != 0){
			result = getStoneMineLv();
		}

		return result;
	}

	public int getCopperMineSpeed(){
		int result = 0;

		if(PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() >= 10 && getCopperMineLv() != 0){
			result = getCopperMineLv();
		}

		return result;
	}
	//
	public GDETargetData getTarget(int npcId){
		
		// Returns the first target tied to this NPC id, or null.
		foreach( GDETargetData data in playerData.targets ){
			if (data.NPCID == npcId){
				return data;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Appends a new target at progress 0 and saves the list. It does not check for an existing
	/// target of the same NPC; checkIfNpcCanDispatchTarget answers that.
	/// </summary>
	public void addToTargetList( int id,string targetType,int targetId,string missionType,int NPCId){
		
		// The key is built left to right, so NPCId + 1 is integer addition before the text is
		// appended: NPCId 2 gives 3target.
		GDETargetData temp = new GDETargetData (NPCId+1+"target");
		temp.id = id;
		temp.targetNum = 0;
		temp.targetID = targetId;
		temp.targetType = targetType;
		temp.missionType = missionType;
		temp.NPCID = NPCId;
		playerData.targets.Add(temp);
		
		playerData.Set_targets ();
	}

	/// <summary>
	/// Removes the first target of this NPC, if there is one, and saves the list in either case.
	/// </summary>
	public void removeTargetFromTargetList( int npcId) {
		foreach (var item2 in playerData.targets) {
			if ((item2.NPCID == npcId)) {
				playerData.targets.Remove(item2);
				break;
			}	
		}
		
		playerData.Set_targets ();
	}

	public List<GDETargetData> getTargets(){
		return playerData.targets;
	}

	/// <summary>
	/// The match is on NPCID. Returns 0 when the NPC has no target.
	/// </summary>
	public int getTargetProgressNum( int targetIndex ){
		foreach( GDETargetData data in playerData.targets ){
			if (data.NPCID == targetIndex){
				return data.targetNum;
			}
		}
		return 0;
	}

	/// <summary>
	/// True when no target is tied to the NPC.
	/// </summary>
	public bool checkIfNpcCanDispatchTarget(int npcId){
		
		bool result = true;
		
		foreach (var item2 in playerData.targets) {
			if ((item2.NPCID == npcId)) {
				result = false;
				break;
			}	
		}
		
		return result;
	}


	/// <summary>
	/// Each kill counts for every enemyAll target, and for enemy targets whose targetID equals the
	/// killed unit's id.
	/// </summary>
	public void addTargetkilledMonsterNum(int unityId){
		
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "enemyAll"){
				data.targetNum ++;
			}else if (data.missionType == "enemy" && data.targetID == unityId){
				data.targetNum ++;
			}
		}
	}

	/// <summary>
	/// Boss kills count only for killBoss targets whose targetID equals the level passed in.
	/// </summary>
	public void addTargetkilledBossNum(int lv){
		
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "killBoss" && data.targetID == lv){
				data.targetNum ++;
			}
		}
	}

	/// <summary>
	/// Adds forgeNum to forge targets whose targetType equals forgeType.
	/// </summary>
	public void addTargetForgeNum(string forgeType, int forgeNum = 1){
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "forge" && data.targetType == forgeType){
				data.targetNum += forgeNum ;
			}
		}
	}

	/// <summary>
	/// Counts toward forgeWeapon targets whose targetType is the forge string for this handheld
	/// type and whose targetID is the forge level.
	/// </summary>
	public void addTargetForgeWeaponNum(SDConstants.HandheldType type, int forgeLevel, int forgeNum = 1){
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "forgeWeapon" 
				&& data.targetType == getTargetHandheldForgeType(type)
				&& data.targetID == forgeLevel){
				data.targetNum += forgeNum ;
			}
		}
	}

	/// <summary>
	/// Maps handheld types to target type strings; types without a branch give an empty string.
	/// </summary>
	public string getTargetHandheldForgeType(SDConstants.HandheldType type){
		
		string result = string.Empty;
		
		if (type == SDConstants.HandheldType.Sword ){
			result = "forgeSword";
		}else if (type == SDConstants.HandheldType.Knife ){
			result = "forgeKnife";
		}else if (type == SDConstants.HandheldType.Wand ){
			result = "forgeWand";
		}else if (type == SDConstants.HandheldType.Bow ){
			result = "forgeBow";
		}else if (type == SDConstants.HandheldType.Gun ){
			result = "forgeGun";
		}else if (type == SDConstants.HandheldType.Shield ){
			result = "forgeShield";
		}else if (type == SDConstants.HandheldType.MagicBall ){
			result = "forgeMagicBall";
		}

		return result;
	}

	public void addTargetHireNum(){
		
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "hire"){
				data.targetNum ++;
			}
		}
	}

	/// <summary>
	/// careerType is compared with missionType directly, so callers pass the string from
	/// getCareerHireType.
	/// </summary>
	public void addCareerHireNum(string careerType){
		
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == careerType){
				data.targetNum ++;
			}
		}
	}

	/// <summary>
	/// Mission type strings for hiring each career, used with addCareerHireNum. The returned text
	/// must match the missionType stored in the target data exactly; an unmatched career gives an
	/// empty string.
	/// </summary>
	public string getCareerHireType(SDConstants.CareerType careerType){
		
		string result = string.Empty;

		if (careerType == SDConstants.CareerType.Angel ){
			result = "hireAngle";
		}else if (careerType == SDConstants.CareerType.Archer ){
			result = "hireArcher";
		}else if (careerType == SDConstants.CareerType.Elf ){
			result = "hireElf";
		}else if (careerType == SDConstants.CareerType.Mage ){
			result = "hireMage";
		}else if (careerType == SDConstants.CareerType.Paladin ){
			result = "hirePaladin";
		}else if (careerType == SDConstants.CareerType.Priest ){
			result = "hirePriest";
		}else if (careerType == SDConstants.CareerType.Soldier ){
			result = "hireSoldier";
		}else if (careerType == SDConstants.CareerType.Thief ){
			result = "hireThief";
		}else if (careerType == SDConstants.CareerType.Tramp ){
			result = "hireTramp";
		}

		return result;
	}

	public void addTrainKnightNum(){
		
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "trainKnight"){
				data.targetNum ++;
			}
		}
	}

	public void addRarity3HireNum(){
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "hireRarity"){
				data.targetNum ++;
			}
		}
	}

	public void addTargetBuyNum(){
		foreach( GDETargetData data in playerData.targets ){
			if (data.missionType == "buy"){
				data.targetNum ++;
			}
		}
	}
	
	/// <summary>
	/// Outside dimension 0 this is always true. In dimension 0 it is false while any target belongs
	/// to an NPC id of 3 or more.
	/// </summary>
	public bool checkIfPlayerFinishGuideTarget(){
		
		bool result = true;
		
		if (GetDimension() == 0){
			foreach( GDETargetData data in playerData.targets ){
				if (data.NPCID >= 3){
					result = false;
					break;
				}
			}
		}
		
		return result;
	}
	// forge
	// level
	public int getForgeLevel(){
		// Returns the lv of the first forgeLvUp row whose allExp exceeds the forge exp, or 10 when
		// exp reaches every row.
		int result = 10;

		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");

		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> item = dataList[i];
			if(PersistentSingleton<SDDataManager>.Instance.getInteger( item ["allExp"] ) > playerData.forge.forgeExp )
			{
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( item ["lv"] );
				break;
			}
		}

		return result;
	}
	// exp
	public void addForgeExp(int addExp){
		// Adds forge exp; getForgeLevel and the two progress methods below derive everything from
		// this single total.
		playerData.forge.forgeExp += addExp ;
	}

	/// <summary>
	/// reqExp of the current forge level minus the progress within it; with reqExp 50 and 20 exp
	/// into the level, 30 remain.
	/// </summary>
	public int getNextForgeLvLackExp(){
		
		return getNextForgeLvExp() - getCurrentForgeLvExp();
	}

	/// <summary>
	/// Exp minus the previous row's allExp, as in the castle and knight versions; 0 past the end of
	/// the table.
	/// </summary>
	public int getCurrentForgeLvExp(){

		int result = 0;
		
		int exp = playerData.forge.forgeExp;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> item = dataList[i];
			if ( getInteger( item["allExp"] ) > exp ){
				int reqExp = i > 0 ? getInteger(dataList[i-1]["allExp"]) : 0 ;
				
				result = exp - reqExp ;
				break;
			}
		}
		return result;
	}

	public int getNextForgeLvExp(){
		int result = 0;
		int exp = playerData.forge.forgeExp;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("forgeLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> item = dataList[i];
			if ( getInteger( item["allExp"] ) > exp ){
				result = getInteger(item["reqExp"]);
				break;
			}
		}
		return result;
	}

	// material
	public List<GDERTMaterialData> getMaterials(){
		return playerData.materials;
	}

	/// <summary>
	/// Amount held, or 0 when the material is absent.
	/// </summary>
	public int getMaterialNum(int materialId){
		int result = 0;
		foreach( GDERTMaterialData data in playerData.materials ){
			if (data.id == materialId){
				result = data.num;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Adds to the existing stack by id or creates one keyed Material&lt;id&gt;, and saves the list
	/// in both cases. The slot limit is checked separately, by checkMaterialUpToMaxNum.
	/// </summary>
	public void addMaterial(int materialId, int num = 1){
		bool isIdExist = false;
		foreach( GDERTMaterialData data in playerData.materials ){
			if (data.id == materialId){
				isIdExist = true;
				data.num += num ;
				playerData.Set_materials ();
				break;
			}
		}
		if (!isIdExist)
		{
			// new item
			GDERTMaterialData dataItem = new GDERTMaterialData("Material" + materialId);
			dataItem.id = materialId;
			dataItem.num = num;
			playerData.materials.Add(dataItem);
			playerData.Set_materials();
		}
	}

	/// <summary>
	/// Subtracts num and drops the stack at 0 or below, so consuming more than is held removes the
	/// stack instead of leaving a negative count. An absent id changes nothing.
	/// </summary>
	public void consumeMaterial(int materialId, int num = 1){
		foreach( GDERTMaterialData data in playerData.materials ){
			if (data.id == materialId){
				data.num -= num ;
				if(data.num <= 0){
					playerData.materials.Remove( data );
				}
				playerData.Set_materials ();
				break;
			}
		}
	}

	// potion
	public List<GDEPotionData> getPotions(){
		return playerData.potions;
	}

	// potion for bag in game
	public List<GDEPotionData> getPotionsCanUseInGame(){
		
		// Only potions flagged canUseInGame, in list order; the records are shared, not copied.
		List<GDEPotionData> result = new List<GDEPotionData>();
		foreach( GDEPotionData data in playerData.potions ){
			if ( data.canUseInGame ){
				result.Add(data);
			}
		}
		
		return result;
	}

	public int getPotionNum(int potionId){
		int result = 0;
		foreach( GDEPotionData data in playerData.potions ){
			if (data.id == potionId){
				result = data.num;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Merges by id like addMaterial, with new stacks keyed Potion&lt;id&gt;.
	/// </summary>
	public void addPotion(int potionId, bool canUseInGame, int num = 1){
		bool isIdExist = false;
		foreach( GDEPotionData data in playerData.potions ){
			if (data.id == potionId){
				isIdExist = true;
				data.num += num ;
				// The usable-in-game flag of an existing stack is replaced by the value from the
				// latest call.
				data.canUseInGame = canUseInGame ;
				playerData.Set_potions ();
				break;
			}
		}
		if (!isIdExist)
		{
			// new item
			GDEPotionData dataItem = new GDEPotionData("Potion" + potionId);
			dataItem.id = potionId;
			dataItem.num = num;
			dataItem.canUseInGame = canUseInGame ;
			playerData.potions.Add(dataItem);
			playerData.Set_potions();
		}
	}

	/// <summary>
	/// Same consume rule as consumeMaterial.
	/// </summary>
	public void consumePotion(int potionId, int num = 1){
		foreach( GDEPotionData data in playerData.potions ){
			if (data.id == potionId){
				data.num -= num ;
				if(data.num <= 0){
					playerData.potions.Remove( data );
				}
				playerData.Set_potions ();
				break;
			}
		}
	}
	#endregion

	#region status
	/// <summary>
	/// Sword, knife, wand, bow and gun count as sword-class for the sword list; shield and magic
	/// ball are the shield-class types below.
	/// </summary>
	public bool checkHandheldTypeIsSword(int type){
		SDConstants.HandheldType handheldType = (SDConstants.HandheldType)type ;
		if ( 
			handheldType == SDConstants.HandheldType.Sword
			|| handheldType == SDConstants.HandheldType.Knife
			|| handheldType == SDConstants.HandheldType.Wand
			|| handheldType == SDConstants.HandheldType.Bow
			|| handheldType == SDConstants.HandheldType.Gun
			){
			return true;
		}
		return false;
	}

	public bool checkHandheldTypeIsShield(int type){
		SDConstants.HandheldType handheldType = (SDConstants.HandheldType)type ;
		if ( 
			handheldType == SDConstants.HandheldType.Shield
			|| handheldType == SDConstants.HandheldType.MagicBall
			){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps the armor type text from the table to the enum; unrecognised text falls back to
	/// LightArmor.
	/// </summary>
	public SDConstants.ArmorType getArmorTypeByString(string s){
		if ( s == "轻甲") {
			return SDConstants.ArmorType.LightArmor;
		}else if (s == "重甲"){
			return SDConstants.ArmorType.HeavyArmor;
		}else if (s == "皮甲"){
			return SDConstants.ArmorType.LeatherArmor;
		}else {
			return SDConstants.ArmorType.LightArmor;
		}
	}

	/// <summary>
	/// Maps the stone type text to the enum; unrecognised text falls back to Stone1.
	/// </summary>
	public SDConstants.StoneType getStoneTypeByString(string s){
		if ( s == "戒指") {
			return SDConstants.StoneType.Stone1;
		}else if (s == "Stone2"){
			return SDConstants.StoneType.Stone2;
		}else if (s == "Stone3"){
			return SDConstants.StoneType.Stone3;
		}else {
			return SDConstants.StoneType.Stone1;
		}
	}

	/// <summary>
	/// Maps the handheld type text to the enum. One listed string maps to UnEquiped, and
	/// unrecognised text falls back to Sword.
	/// </summary>
	public SDConstants.HandheldType getHandheldTypeByString(string s){
		if ( s == "剑") {
			return SDConstants.HandheldType.Sword;
		}else if (s == "刀" ){
			return SDConstants.HandheldType.Knife;
		}else if (s == "法杖"){
			return SDConstants.HandheldType.Wand;
		}else if (s == "弓") {
			return SDConstants.HandheldType.Bow;
		}else if (s == "手枪") {
			return SDConstants.HandheldType.Gun;
		}else if (s == "盾") {
			return SDConstants.HandheldType.Shield;
		}else if (s == "魔法球") {
			return SDConstants.HandheldType.MagicBall;
		}else if (s == "石中剑") {
			return SDConstants.HandheldType.UnEquiped;
		}else{
			return SDConstants.HandheldType.Sword;
		}
	}

	// Get int from string
	public int getInteger( string s ){
		// Lenient parse for table cells: null, empty or non-numeric text gives 0. int.TryParse
		// accepts surrounding spaces and a leading sign, so " 42" gives 42 and "-3" gives -3.
		// "4.5", or a value beyond int range, gives 0.
		int result = 0;
		
		int intValue;
		bool isParsedValue = false;
		
		if(s != null && s != "")
		{
			isParsedValue = int.TryParse(s, out intValue);
		}
		if(isParsedValue)
		{
			// Parses a second time with int.Parse, which cannot fail here because TryParse has
			// just succeeded on the same text.
			result = int.Parse(s);
		}

		return result;
	}

	/// <summary>
	/// 增益公式 - 其中level是关卡
	/// </summary>
	/// <returns>The knight hire prob.</returns>
	/// <param name="level">Level.</param>
	public float getKnightHireProb(int level, int maxUnlockLv){
		// Chance of a hire at star level when maxUnlockLv stars are unlocked. Levels above the
		// unlocked maximum, or outside 1 to 5, get 0. The two lowest levels lose 0.009 per
		// unlocked level and the higher ones gain. Example: maxUnlockLv 3 gives 0.40 − 0.027 =
		// 0.373 at level 1 and 0.267 + 0.027 = 0.294 at level 3.
		int passLv = maxUnlockLv;
		float result = 0 ;

		if( level <= maxUnlockLv ){
			if( level == 1 ){ // 40%
				result = (0.40f - passLv * 0.009f);
			}else if ( level == 2 ){ // 30%
				result = (0.30f - passLv * 0.009f); 
			}else if ( level == 3 ){ // 26.7%
				result = (0.267f + passLv * 0.009f); 
			}else if ( level == 4 ){ // 3%
				result = (0.03f + passLv * 0.008f); 
			}else if ( level == 5 ){ // 0.3%
				result = (0.003f + passLv * 0.001f); 
			}
		}

		return result ;
	}
		
	/// <summary>
	/// Adds a permanent hp bonus to the hero's record, and getHeroWithEquipFightForce adds it to
	/// base hp. The str, mp and mgDamage bonuses below are used there the same way.
	/// </summary>
	public void addHeroPermanentHp(int heroHashcode, int val = 0){
		foreach( GDEHeroData data in playerData.heroesOwned ){
			if (data.hashCode == heroHashcode){
				data.hpPotionAdd += val ;
				break;
			}
		}
	}
		
	public void addHeroPermanentStr(int heroHashcode, int val = 0){
		foreach( GDEHeroData data in playerData.heroesOwned){
			if (data.hashCode == heroHashcode){
				data.strPotionAdd += val ;
				break;
			}
		}
	}
		
	public void addHeroPermanentDef(int heroHashcode, int val = 0){
		foreach( GDEHeroData data in playerData.heroesOwned ){
			if (data.hashCode == heroHashcode){
				data.defPotionAdd += val ;
				break;
			}
		}
	}
		
	public void addHeroPermanentMp(int heroHashcode, int val = 0){
		foreach( GDEHeroData data in playerData.heroesOwned ){
			if (data.hashCode == heroHashcode){
				data.mpPotionAdd += val ;
				break;
			}
		}
	}
		
	public void addHeroPermanentMgDamage(int heroHashcode, int val = 0){
		foreach( GDEHeroData data in playerData.heroesOwned ){
			if (data.hashCode == heroHashcode){
				data.mgDamagePotionAdd += val ;
				break;
			}
		}
	}

	/// <summary>
	/// True when fewer than reqNum potion slots are free, where reqNum is 1, or 10 when isTen is
	/// set. Example: 20 slots with 11 kinds held and isTen gives 11 &gt; 10, so true; with 10 kinds
	/// held it is false.
	/// </summary>
	public bool checkPotionUpToMaxNum ( bool isTen = false) {
		bool result = false;
		int reqNum = isTen ? 10 : 1;
		if ( getPotions().Count > (getPotionUnlockedNum() - reqNum) ){
			result = true;
		}
		
		return result;
	}

	/// <summary>
	/// True when the material kinds fill or exceed the unlocked slots.
	/// </summary>
	public bool checkMaterialUpToMaxNum() {
		bool result = false;
		if ( getMaterials().Count >= getMaterialUnlockedNum()){
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Same free-slot test as for potions, applied to unequipped handheld stacks, so worn items
	/// take no bag space. The armor and stone versions below work the same way.
	/// </summary>
	public bool checkHandheldUnequipedUpToMaxNum( bool isTen = false ){
		bool result = false;
		int reqNum = isTen ? 10 : 1 ;
		int unequipedNum = 0;

		unequipedNum += GetAllUnequipHandheld().Count;

		if ( unequipedNum > (getHandheldUnlockedNum() - reqNum) ){
			result = true;
		}
		return result;
	}

	public bool checkArmorUnequipedUpToMaxNum( bool isTen = false ){
		bool result = false;
		int reqNum = isTen ? 10 : 1 ;
		int unequipedNum = 0;

		unequipedNum += GetAllUnequipArmors().Count;

		if ( unequipedNum > (getArmorUnlockedNum() - reqNum) ){
			result = true;
		}
		return result;
	}

	public bool checkStoneUnequipedUpToMaxNum( bool isTen = false ){
		bool result = false;
		int reqNum = isTen ? 10 : 1 ;
		int unequipedNum = 0;

		unequipedNum += GetAllUnequipStones().Count;

		if ( unequipedNum > (getStoneUnlockedNum() - reqNum) ){
			result = true;
		}
		return result;
	}

	// when fire the knights or replace the equipments, check if equip unequiped exceed
	public void checkEquipsToDiscard(int armorId,int masterHandheldId,int slaveHandheldId,int stone1Id,int stone2Id){

		// always discard old equip
		if ( stone1Id != 0 && checkStoneUnequipedExceedMaxNum( ) ){
			// For each replaced item, sells one piece when its category's unequipped stacks exceed
			// the unlocked slots. Each check runs after the previous sale, so one sale can bring
			// the count back under the limit and spare later items of the same category. Items are
			// checked in the order stone 1, stone 2, slave hand, master hand, armor, and an id of
			// 0 means there is no item to check.
			sellStone(stone1Id,1);
		}
		// discard old stone
		if ( stone2Id != 0 && checkStoneUnequipedExceedMaxNum()){
			sellStone(stone2Id,1);
		}
		// discard old handheld
		if ( slaveHandheldId != 0 && checkHandheldUnequipedExceedMaxNum( ) ){
			sellHandheld(slaveHandheldId,1);
		}
		// discard old handheld
		if ( masterHandheldId != 0 && checkHandheldUnequipedExceedMaxNum( ) ){
			sellHandheld(masterHandheldId,1);
		}
		// discard old armor
		if ( armorId != 0 && checkArmorUnequipedExceedMaxNum( ) ){
			sellArmor(armorId,1);
		}
	}

	/// <summary>
	/// Strictly above the unlocked count, whereas the UpToMax checks above also leave room for
	/// reqNum more.
	/// </summary>
	public bool checkHandheldUnequipedExceedMaxNum(){
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipHandheld().Count;
		
		if ( unequipedNum > getHandheldUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkArmorUnequipedExceedMaxNum(){
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipArmors().Count;
		
		if ( unequipedNum > getArmorUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkStoneUnequipedExceedMaxNum(){
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipStones().Count;
		
		if ( unequipedNum > getStoneUnlockedNum() ){
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Predicts whether firing this hero would overflow any bag. Each worn item whose id has no
	/// unequipped stack yet is expected to add one stack. A second hand or second stone with the
	/// same id as the first counts once, since both would land in one stack. The hero must be
	/// owned, because the record is read without a null check.
	/// </summary>
	public bool checkFireHeroEquipsUnequipedUpToMaxNum( int heroHashcode ){

		bool result = false;
		int unequipedArmorNum = 0;
		int unequipedHandheldNum = 0;
		int unequipedStoneNum = 0;

		unequipedArmorNum += GetAllUnequipArmors().Count;
		unequipedHandheldNum += GetAllUnequipHandheld().Count;
		unequipedStoneNum += GetAllUnequipStones().Count;

		GDEHeroData itemData = GetHeroOwnedByHashcode( heroHashcode );

		if ( itemData.equipedArmor != null && itemData.equipedArmor.equipId != 0 && !checkArmorInUnequipedArmors(itemData.equipedArmor.equipId)) {
			unequipedArmorNum ++;
		}
		if ( itemData.equipedMasterHand != null && itemData.equipedMasterHand.equipId != 0 && !checkHandheldInUnequipedHandhelds(itemData.equipedMasterHand.equipId)) {
			unequipedHandheldNum ++;
		}
		if ( itemData.equipedSlaveHand != null && itemData.equipedSlaveHand.equipId != 0 && (itemData.equipedMasterHand == null || itemData.equipedMasterHand.equipId != itemData.equipedSlaveHand.equipId) && !checkHandheldInUnequipedHandhelds(itemData.equipedSlaveHand.equipId)) {
			unequipedHandheldNum ++;
		}
		if ( itemData.equipedStone1 != null && itemData.equipedStone1.equipId != 0 && !checkStoneInUnequipedStones(itemData.equipedStone1.equipId)) {
			unequipedStoneNum ++;
		}
		if ( itemData.equipedStone2 != null && itemData.equipedStone2.equipId != 0 && (itemData.equipedStone1 == null || itemData.equipedStone1.equipId != itemData.equipedStone2.equipId) && !checkStoneInUnequipedStones(itemData.equipedStone2.equipId)) {
			unequipedStoneNum ++;
		}
		
		// One category over its unlocked count is enough for true.
		if ( unequipedArmorNum > getArmorUnlockedNum() 
			|| unequipedHandheldNum > getHandheldUnlockedNum()
			|| unequipedStoneNum > getStoneUnlockedNum()){
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Taking the armor off adds a stack only when no unequipped stack of that id exists; the
	/// result is true when that would exceed the slots. The handheld and stone versions below
	/// follow the same rule.
	/// </summary>
	public bool checkRemoveArmorUpToMaxNum( int id ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipArmors().Count;

		if ( !checkArmorInUnequipedArmors(id)){
			unequipedNum ++;
		}

		if ( unequipedNum > getArmorUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkRemoveHandheldUpToMaxNum( int id ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipHandheld().Count;

		if ( !checkHandheldInUnequipedHandhelds(id)){
			unequipedNum ++;
		}
		
		if ( unequipedNum > getHandheldUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkRemoveStoneUpToMaxNum( int id ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipStones().Count;

		if ( !checkStoneInUnequipedStones(id)){
			unequipedNum ++;
		}

		if ( unequipedNum > getStoneUnlockedNum() ){
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Swapping adds a stack only when the old item has no unequipped stack and the new item's
	/// stack survives the swap because more than one piece is unequipped. If the new item's last
	/// unequipped piece is put on, its stack vanishes and the counts balance. The handheld and
	/// stone versions below follow the same rule.
	/// </summary>
	public bool checkReplaceArmorUpToMaxNum( int equipedId, int willEquipId ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipArmors().Count;

		if ( !checkArmorInUnequipedArmors(equipedId) && getUnequipedArmorNumById(willEquipId) > 1){
			unequipedNum ++;
		}

		if ( unequipedNum > getArmorUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkReplaceHandheldUpToMaxNum( int equipedId, int willEquipId ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipHandheld().Count;

		if ( !checkHandheldInUnequipedHandhelds(equipedId) && getUnequipedHandheldNumById(willEquipId) > 1){
			unequipedNum ++;
		}
		
		if ( unequipedNum > getHandheldUnlockedNum() ){
			result = true;
		}
		return result;
	}

	public bool checkReplaceStoneUpToMaxNum( int equipedId, int willEquipId ){
		
		bool result = false;
		int unequipedNum = 0;
		
		unequipedNum += GetAllUnequipStones().Count;

		if ( !checkStoneInUnequipedStones(equipedId) && getUnequipedStoneNumById(willEquipId) > 1){
			unequipedNum ++;
		}
		
		if ( unequipedNum > getStoneUnlockedNum() ){
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Matches on id only, ignoring level; each call rebuilds the whole unequipped list.
	/// </summary>
	public bool checkArmorInUnequipedArmors( int id ){
		bool result = false;
		List<GDEArmorData> list = GetAllUnequipArmors();
		foreach ( GDEArmorData armor in list ) {
			if ( armor.id == id ){
				result = true;
				break;
			}
		}
		return result;
	}
	
	public bool checkHandheldInUnequipedHandhelds( int id ){
		bool result = false;
		List<GDEHandheldData> list = GetAllUnequipHandheld();
		foreach ( GDEHandheldData handheld in list ) {
			if ( handheld.id == id ){
				result = true;
				break;
			}
		}
		return result;
	}
	
	public bool checkStoneInUnequipedStones( int id ){
		bool result = false;
		List<GDEStoneData> list = GetAllUnequipStones();
		foreach ( GDEStoneData stone in list ) {
			if ( stone.id == id ){
				result = true;
				break;
			}
		}
		return result;
	}

	// hero suit

	//----
	public List<GDEArmorData> GetAllUnequipArmorsByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {

		List<GDEArmorData> result = new List<GDEArmorData> ();

		// Filters the unequipped, optionally sorted, armor stacks to types the career can wear,
		// keeping their order.
		List<GDEArmorData> armorListCopy = PersistentSingleton<SDDataManager> .Instance.GetAllUnequipArmors( listOrder );

		foreach (var item in armorListCopy) {
			if ( checkArmorSuitCareer( item.armorType , careerType) ) {
				result.Add(item);
			}
		}

		return result ;
	}

	/// <summary>
	/// The stored armor type is read as an ArmorSuitCareer. All fits every career, Heavy fits
	/// Soldier, Paladin and Angel, and Light fits Archer, Thief and Angel. Any other value fits no
	/// career.
	/// </summary>
	public bool checkArmorSuitCareer(int armorType,SDConstants.CareerType careerType){
		
		if ( SDConstants.ArmorSuitCareer.All == (SDConstants.ArmorSuitCareer)armorType ) {
			return true;
		}else if (SDConstants.ArmorSuitCareer.Heavy == (SDConstants.ArmorSuitCareer)armorType){
			if (
				careerType == SDConstants.CareerType.Soldier
				|| careerType == SDConstants.CareerType.Paladin
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
			
		}else if (SDConstants.ArmorSuitCareer.Light == (SDConstants.ArmorSuitCareer)armorType){
			if (
				careerType == SDConstants.CareerType.Archer
				|| careerType == SDConstants.CareerType.Thief
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Builds the suitability label from localization keys; a type with no branch gets only the
	/// SUIT_CAREER prefix.
	/// </summary>
	public string getArmorSuitCareerText(int armorType){
		
		string result = SDGameManager.T("SUIT_CAREER");
		
		if ( SDConstants.ArmorSuitCareer.All == (SDConstants.ArmorSuitCareer)armorType ) {
			result += SDGameManager.T("ALL_CAREER");
		}else if (SDConstants.ArmorSuitCareer.Heavy == (SDConstants.ArmorSuitCareer)armorType){
			result += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.ArmorSuitCareer.Light == (SDConstants.ArmorSuitCareer)armorType){
			result += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " + SDGameManager.T("Angel");
		}
		return result;
	}

	//----
	public List<GDEHandheldData> GetAllUnequipHandheldsByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {
		
		// Filters the unequipped handheld stacks by checkHandheldSuitCareer, keeping their order.
		List<GDEHandheldData> result = new List<GDEHandheldData> ();
		
		List<GDEHandheldData> handheldListCopy = PersistentSingleton<SDDataManager> .Instance.GetAllUnequipHandheld( listOrder );
		
		foreach (var item in handheldListCopy) {
			if ( checkHandheldSuitCareer( item.handheldType , careerType) ) {
				result.Add(item);
			}
		}
		
		return result ;
	}
	
	/// <summary>
	/// The handheld type is read as a HandheldSuitCareer. All fits every career; HeavySword fits
	/// Soldier, Paladin and Angel; LightSword, Bow and Gun fit Archer, Thief and Angel; Magic and
	/// MagicCircle fit Mage, Priest, Elf and Angel. Angel appears in every group.
	/// </summary>
	public bool checkHandheldSuitCareer(int handheldType,SDConstants.CareerType careerType){

		if ( SDConstants.HandheldSuitCareer.All == (SDConstants.HandheldSuitCareer)handheldType ) {
			return true;
		}else if (SDConstants.HandheldSuitCareer.HeavySword == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Soldier
				|| careerType == SDConstants.CareerType.Paladin
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}else if (SDConstants.HandheldSuitCareer.LightSword == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Archer
				|| careerType == SDConstants.CareerType.Thief
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}else if (SDConstants.HandheldSuitCareer.Magic == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Mage
				|| careerType == SDConstants.CareerType.Priest
				|| careerType == SDConstants.CareerType.Elf
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}else if (SDConstants.HandheldSuitCareer.Bow == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Archer
				|| careerType == SDConstants.CareerType.Thief
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}else if (SDConstants.HandheldSuitCareer.Gun == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Archer
				|| careerType == SDConstants.CareerType.Thief
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}else if (SDConstants.HandheldSuitCareer.MagicCircle == (SDConstants.HandheldSuitCareer)handheldType){
			if (
				careerType == SDConstants.CareerType.Mage
				|| careerType == SDConstants.CareerType.Priest
				|| careerType == SDConstants.CareerType.Elf
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}
		return false;
	}
	
	public string getHandheldSuitCareerText(int handheldType){

		string result = SDGameManager.T("SUIT_CAREER");

		if ( SDConstants.HandheldSuitCareer.All == (SDConstants.HandheldSuitCareer)handheldType ) {
			result += SDGameManager.T("ALL_CAREER");
		}else if (SDConstants.HandheldSuitCareer.HeavySword == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.HandheldSuitCareer.LightSword == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.HandheldSuitCareer.Magic == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Mage") + " " + SDGameManager.T("Priest") + " " + SDGameManager.T("Elf") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.HandheldSuitCareer.Bow == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.HandheldSuitCareer.Gun == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.HandheldSuitCareer.MagicCircle == (SDConstants.HandheldSuitCareer)handheldType){
			result += SDGameManager.T("Mage") + " " + SDGameManager.T("Priest") + " " + SDGameManager.T("Elf") + " " + SDGameManager.T("Angel");
		}else{
			// Unlike the armor and stone labels, an unknown handheld type appends the NONE text.
			result += SDGameManager.T("NONE");
		}

		return result;
	}
	
	public List<GDEStoneData> GetAllUnequipStonesByCareerType(SDConstants.CareerType careerType, bool listOrder = false) {
		
		List<GDEStoneData> result = new List<GDEStoneData> ();
		
		List<GDEStoneData> stoneListCopy = PersistentSingleton<SDDataManager> .Instance.GetAllUnequipStones( listOrder );
		
		foreach (var item in stoneListCopy) {
			if ( checkStoneSuitCareer( item.stoneType , careerType) ) {
				result.Add(item);
			}
		}
		
		return result ;
	}
	
	/// <summary>
	/// Same Heavy and Light groups as armor.
	/// </summary>
	public bool checkStoneSuitCareer(int stoneType,SDConstants.CareerType careerType){
		
		if ( SDConstants.StoneSuitCareer.All== (SDConstants.StoneSuitCareer)stoneType ) {
			return true;
		}else if (SDConstants.StoneSuitCareer.Heavy == (SDConstants.StoneSuitCareer)stoneType){
			if (
				careerType == SDConstants.CareerType.Soldier
				|| careerType == SDConstants.CareerType.Paladin
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}
		else if (SDConstants.StoneSuitCareer.Light == (SDConstants.StoneSuitCareer)stoneType)
		{
			if (
				careerType == SDConstants.CareerType.Archer
				|| careerType == SDConstants.CareerType.Thief
				|| careerType == SDConstants.CareerType.Angel
				){
				return true;
			}
		}
		return false;
	}
	
	public string getStoneSuitCareerText(int stoneType){
		
		string result = SDGameManager.T("SUIT_CAREER");
		
		if ( SDConstants.StoneSuitCareer.All == (SDConstants.StoneSuitCareer)stoneType ) {
			result += SDGameManager.T("ALL_CAREER");
		}else if (SDConstants.StoneSuitCareer.Heavy == (SDConstants.StoneSuitCareer)stoneType){
			result += SDGameManager.T("Soldier") + " " + SDGameManager.T("Paladin") + " " + SDGameManager.T("Angel");
		}else if (SDConstants.StoneSuitCareer.Light == (SDConstants.StoneSuitCareer)stoneType){
			result += SDGameManager.T("Archer") + " " + SDGameManager.T("Theft") + " " + SDGameManager.T("Angel");
		}
		return result;
	}

	// get fight force base on the all of equipment effect and hero attribute
	public int getArmorFightForce(int id){
		// Equipment fight force from the table row: hp + 2·str + mp + mgDamage/2 with integer
		// division, or 0 when the id has no row. Example: hp 10, str 4, mp 2 and mgDamage 5 give
		// 10 + 8 + 2 + 2 = 22. The handheld and stone versions below use the same formula on their
		// own tables.
		int result = 0;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("armor");
		for (int j = 0; j < dataList.Count; j++) {
			Dictionary<string, string> dec = dataList[j];
			
			if ( PersistentSingleton<SDDataManager>.Instance.getInteger( dec["id"] ) == id ){
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( dec["hp"] ) + 
					2 * PersistentSingleton<SDDataManager>.Instance.getInteger( dec["str"] ) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mp"]) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mgDamage"] ) / 2 ;
				break;
			}
		}

		return result;
	}

	// get fight force base on the all of equipment effect and hero attribute
	public int getHandheldFightForce(int id){
		int result = 0;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("handheld");
		for (int j = 0; j < dataList.Count; j++) {
			Dictionary<string, string> dec = dataList[j];
			
			if ( PersistentSingleton<SDDataManager>.Instance.getInteger( dec["id"] ) == id ){
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( dec["hp"] ) + 
					2 * PersistentSingleton<SDDataManager>.Instance.getInteger( dec["str"] ) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mp"]) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mgDamage"] ) / 2 ;
				break;
			}
		}
		return result;
	}

	// get fight force base on the all of equipment effect and hero attribute
	public int getStoneFightForce(int id){
		int result = 0;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("stone");
		for (int j = 0; j < dataList.Count; j++) {
			Dictionary<string, string> dec = dataList[j];
			
			if ( PersistentSingleton<SDDataManager>.Instance.getInteger( dec["id"] ) == id ){
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( dec["hp"] ) + 
					2 * PersistentSingleton<SDDataManager>.Instance.getInteger( dec["str"] ) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mp"]) + 
						PersistentSingleton<SDDataManager>.Instance.getInteger( dec["mgDamage"] ) / 2 ;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the buyPrice-gold column for the id from whichever table is named; names outside the
	/// cached set are parsed again on each call.
	/// </summary>
	public int getItemBuyPrice(string itemFileName, int id){
		int result = 0;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(itemFileName);
		for (int j = 0; j < dataList.Count; j++) {
			Dictionary<string, string> dec = dataList[j];
			
			if ( getInteger( dec["id"] ) == id ){
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( dec["buyPrice-gold"] );
				break;
			}
		}
		
		return result;
	}

	// get hero lv by exp
	public int getLevelByExp(int exp){
		// Returns the lv of the first knightLvUp row whose cumulative allExp exceeds exp, or 60
		// when exp reaches every row. Example: rows (lv 1, allExp 10) and (lv 2, allExp 30) give
		// level 1 for exp 5 and level 2 for exp 10, since a row is chosen only when its allExp is
		// strictly greater.
		int result = 60;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			
			if ( PersistentSingleton<SDDataManager>.Instance.getInteger( dec ["allExp"] ) > exp )
			{
				result = PersistentSingleton<SDDataManager>.Instance.getInteger( dec ["lv"] );
				break;
			}
		}
		
		return result;
	}

	//lv
	public void addKnightExp( int heroHashcode, int expAdd ){
		
		// Adds exp and holds it at the cap for the hero's star total lv + starNumUpgradeTimes. The
		// hero must be owned, because the record is used without a null check.
		GDEHeroData data = GetHeroOwnedByHashcode(heroHashcode);
		
		data.exp += expAdd;

		if( data.exp > getMaxExpByLv( data.lv + data.starNumUpgradeTimes )){
			data.exp = getMaxExpByLv( data.lv + data.starNumUpgradeTimes );
		}
	}

	/// <summary>
	/// Exp cap for a star total. The cap level is total·10 + 10, and the cap is the allExp of the
	/// row whose lv is one below that. Example: star total 2 gives cap level 30 and returns the
	/// allExp of row lv 29. Without such a row the cap is 0.
	/// </summary>
	public int getMaxExpByLv( int lv ){
		int result = 0;

		int maxLv = getMaxLvByRarity(lv);

		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			if(getInteger(  dec["lv"] ) == (maxLv - 1)){
				result = getInteger( dec["allExp"] );
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Cap level per star total: 1 gives 20 and 5 gives 60.
	/// </summary>
	public int getMaxLvByRarity(int lv){
		return lv * 10 + 10;
	}

	/// <summary>
	/// Progress within the current level: exp minus the previous row's allExp, or 0 past the end of
	/// the table.
	/// </summary>
	public int getCurrentLvExp(int exp){

		int result = 0;
		
		int expCounter = exp;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			if ( getInteger( dec["allExp"] ) > expCounter ){
				int reqExp = i > 0 ? getInteger(dataList[i-1]["allExp"]) : 0 ;
				
				result = expCounter - reqExp ;
				break;
			}
		}
		
		return result;
		
	}
	
	/// <summary>
	/// reqExp of the row for the current level, or 0 past the end of the table.
	/// </summary>
	public int getNextLvExp(int exp){
		int result = 0;
		
		int expCounter = exp;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("knightLvUp");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> dec = dataList[i];
			if ( getInteger( dec["allExp"] ) > expCounter ){
				result = getInteger(dec["reqExp"]);
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Formats a potion description from a template and an effect spec of the form name:values,
	/// where '|' joins two effects. Values are scaled by the magic damage bonus percent, except for
	/// some named effects, and rounded to the nearest int. A spec part without ':' makes the index
	/// into the split fail.
	/// </summary>
	public string GetPotionDes(string des, string specialStr){
		string resultDes = string.Empty;
		int result = 0;
		int result2 = 0;
		
		// add perc
		int modPerc = PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc();
		
		string[] resultArr = specialStr.Split('|');
		
		// Single effect with one value: it is scaled unless the effect is addHPPercentage, so a
		// value of 10 with a 20 percent bonus shows as 12.
		if (resultArr.Length == 1) {
			string[] arr1 = resultArr[0].Split(':');
			string[] arr2 = arr1[1].Split(',');
			
			if (arr2.Length == 1) {
				result = PersistentSingleton<SDDataManager>.Instance.getInteger (arr2 [0]);
				
				if (arr1 [0] != "addHPPercentage") {
					result = Mathf.RoundToInt ( result * (1f + modPerc/100f) );
				}
				resultDes = string.Format (des, result);
			} else {
				result = PersistentSingleton<SDDataManager>.Instance.getInteger (arr2 [0]);
				result2 = PersistentSingleton<SDDataManager>.Instance.getInteger (arr2 [1]);
				
				// Two values: 9999 in the first position means only the second value is shown.
				// Otherwise the first value is scaled unless the effect is addDef or blind.
				// Example: 9999,3 fills the template with 3 alone.
				if (result != 9999) {
					if (arr1 [0] != "addDef" && arr1 [0] != "blind") {
						result = Mathf.RoundToInt ( result * (1f + modPerc/100f) );
					}
					resultDes = string.Format (des, result, result2);
				} else {
					resultDes = string.Format (des, result2);
				}
			}
		} else if (resultArr.Length == 2) {
			// Two effects: the first value of each is scaled, so 10 and 20 with a 50 percent bonus
			// show as 15 and 30.
			string[] arr11 = resultArr [0].Split (':');
			result = PersistentSingleton<SDDataManager>.Instance.getInteger (arr11 [1]);
			result = Mathf.RoundToInt ( result * (1f + modPerc/100f) );

			string[] arr22 = resultArr [1].Split (':');
			result2 = PersistentSingleton<SDDataManager>.Instance.getInteger (arr22 [1]);
			result2 = Mathf.RoundToInt ( result2 * (1f + modPerc/100f) );

			resultDes = string.Format (des, result, result2);
		}
		
		return resultDes;
	}

	/// <summary>
	/// Concatenates a localized line for each non-zero stat. Crit damage is shown only together
	/// with a non-zero crit chance.
	/// </summary>
	public string GetEquipDes(int CRI,int CRIDmg,int DODGE,int DmgReduction,int DmgReflection,int MGRate,int HPRegenPerTurn){

		string resultDes = string.Empty;

		if(CRI != 0){
			resultDes+= string.Format(SDGameManager.T ("cri_DES"), CRI);
			resultDes+= string.Format(SDGameManager.T ("criDamage_DES"), CRIDmg);
		}
		if(DODGE != 0){
			resultDes+= string.Format(SDGameManager.T ("dodge_DES"), DODGE);
		}
		if(DmgReduction != 0){
			resultDes+= string.Format(SDGameManager.T ("dmgReduction_DES"), DmgReduction);
		}
		if(DmgReflection != 0){
			resultDes+= string.Format(SDGameManager.T ("dmgReflection_DES"), DmgReflection);
		}
		if(MGRate != 0){
			resultDes+= string.Format(SDGameManager.T ("mgRate_DES"), MGRate);
		}
		if(HPRegenPerTurn != 0){
			resultDes+= string.Format(SDGameManager.T ("hpRegenPerTurn_DES"), HPRegenPerTurn);
		}
		
		return resultDes;
	}

	// forge probability
	public int getForgeEquipRarityByProb(){
		
		// Forge rarity odds of about 50, 20, 20, 5 and 5 percent for rarities 1 to 5.
		return getRandomRarityByProb(0.5f, 0.2f, 
		                             0.2f, 0.05f, 0.05f);
	}
	
	/// <summary>
	/// Builds a pool with about prob·100 entries for each rarity and picks one entry uniformly, so
	/// the probabilities act as relative weights. A started percent counts as a whole entry, so
	/// 0.005 still adds one. If every prob is 0, the pool is empty and the index lookup throws.
	/// </summary>
	public int getRandomRarityByProb(float prob1, float prob2, float prob3, float prob4, float prob5){
		
		List<int> lst = new List<int>(100);
		
		for(int i = 0;i < prob1*100;i++){
			lst.Add(1);
		}
		for(int i = 0;i < prob2*100;i++){
			lst.Add(2);
		}
		for(int i = 0;i < prob3*100;i++){
			lst.Add(3);
		}
		for(int i = 0;i < prob4*100;i++){
			lst.Add(4);
		}
		for(int i = 0;i < prob5*100;i++){
			lst.Add(5);
		}
		
		// The int Random.Range excludes its upper bound, so the drawn index falls within the pool.
		int rarity = lst [UnityEngine.Random.Range(0, lst.Count)];
		
		return rarity;
	}

	// standard ads num
	public int getAdsTicketsNum(){
		return playerData.AdsTicketNum;
	}

	/// <summary>
	/// Adds val to the ticket count; no bounds are applied.
	/// </summary>
	public void changeAdsTicketsNum( int val ){
		playerData.AdsTicketNum += val;
	}
	// name

	public string getPotionNameById(int id){
		// Confirms the id exists in the potion table, then returns the localized text under
		// POTION_NAME_<id>; an unknown id gives an empty string.
		string result = string.Empty;
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("potion");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> item = dataList[i];
			if( getInteger( item["id"] ) == id ){
				// by location file
				result =  SDGameManager.T ("POTION_NAME_" + id);
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Localizes the name column of the material row; an unknown id gives an empty string.
	/// </summary>
	public string getMaterialNameById(int id){
		string result = string.Empty;
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		for (int i = 0; i < dataList.Count; i++) {
			Dictionary<string, string> item = dataList[i];
			if( getInteger( item["id"] ) == id ){
				// by csv file
				result =  SDGameManager.T (item ["name"]);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Splits a name into the base text without ⑩ marks and the marks themselves. The base is
	/// localized and followed by a space, one ※, and one more ※ per mark. Example: Sword⑩⑩ gives
	/// T(Sword) + " ※※※", and a name without marks gives T(name) + " ※". For a name made only of
	/// marks, the second Replace receives an empty search string and throws.
	/// </summary>
	public string getEquipNameTranslation(string name){
		string result1 = name.Replace ("⑩", string.Empty);
		string result2 = name.Replace (result1, string.Empty);
		string result3 = result2.Replace("⑩","※");

		string result = string.Empty;

		result = SDGameManager.T (result1) + " ※" + result3;

		return result;
	}

	// get elf stone num
	public int getElfStoneNum( ){
		// Elf stones are a separate currency; changeElfStoneNum below notifies listeners of each
		// change.
		return playerData.elfStone;
	}

	/// <summary>
	/// Adds val and posts ElfStoneNumberChanged.
	/// </summary>
	public void changeElfStoneNum( int val ){
		playerData.elfStone += val;

		NotificationCenter.DefaultCenter.PostNotification(this,"ElfStoneNumberChanged");
	}

	// get type of knights got five star
	public int getStar5KnightsNum(){

		// Counts owned heroes whose star total lv + starNumUpgradeTimes equals 5.
		int totalMaxStar = 5;

		int result = 0;

		if (playerData.heroesOwned != null){
			foreach (var hero in playerData.heroesOwned) {
				if ( (hero.lv + hero.starNumUpgradeTimes) == totalMaxStar ){ // max star
					result ++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Counts owned equipment stacks, not pieces, whose table rarity is 5. Each stack triggers one
	/// scan of its table.
	/// </summary>
	public int getStar5EquipmentsNum(){
		int result = 0;

		int totalMaxStar = 5;

		if(playerData.armors != null){

			foreach (var armor in playerData.armors) {
				if( getEquipStarNum ( "armor", armor.id ) == totalMaxStar  ){ // total
					result ++;
				}
			}
		}

		if(playerData.handhelds != null){

			foreach (var handheld in playerData.handhelds) {
				if( getEquipStarNum ( "handheld", handheld.id ) == totalMaxStar ){ // total
					result ++;
				}
			}
		}

		if(playerData.stones != null){
			
			foreach (var stone in playerData.stones) {
				if( getEquipStarNum ( "stone", stone.id) == totalMaxStar ){ // total
					result ++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the rarity column of the first row with this id, or 0.
	/// </summary>
	public int getEquipStarNum(string fileName,int id){
		int result = 0 ;
		
		List<Dictionary<string, string>> dataList =  PersistentSingleton<SDDataManager>.Instance.ReadFromCSV(fileName);
		
		foreach (var armor in dataList) {
			if( getInteger( armor["id"] ) == id ){
				result = getInteger( armor["rarity"] );
				break;
			}
		}
		
		return result;
	}

	// get type of knights got five star and max lv
	public int getStar5MaxLvKnightsNum(){

		// Five-star heroes must also reach an exp level of at least 60, the cap for star total 5.
		// getLevelByExp returns 60 past the end of its table, so exp beyond every row also counts.
		int totalMaxStar = 5;

		int result = 0;

		if (playerData.heroesOwned != null){
			foreach (var hero in playerData.heroesOwned) {
				if ( (hero.lv + hero.starNumUpgradeTimes) == totalMaxStar ){ // max star and max lv
					if ( getLevelByExp(hero.exp) >= getMaxLvByRarity(totalMaxStar) ){ // max star
						result ++;
					}
				}
			}
		}
		return result;
	}

	public List<GDERelicData> getRelics(){
		return playerData.relics;
	}

	/// <summary>
	/// getHpPerc and the four pairs below store account-wide percentage bonuses as plain ints, and
	/// the adders apply no limit. GetPotionDes uses the magic damage value as its scale percent.
	/// </summary>
	public int getHpPerc(){
		return playerData.addHpPerc;
	}

	public void addHpPerc(int val){
		playerData.addHpPerc += val;
	}

	public int getStrPerc(){
		return playerData.addStrPerc;
	}
	
	public void addStrPerc(int val){
		playerData.addStrPerc += val;
	}

	public int getMpPerc(){
		return playerData.addMpPerc;
	}
	
	public void addMpPerc(int val){
		playerData.addMpPerc += val;
	}

	public int getMgDmgPerc(){
		return playerData.addMgDmgPerc;
	}
	
	public void addMgDmgPerc(int val){
		playerData.addMgDmgPerc += val;
	}

	public int getGoldPerc(){
		return playerData.addGoldPerc;
	}
	
	public void addGoldPerc(int val){
		playerData.addGoldPerc += val;
	}

	#endregion

	#region build

	/// <summary>
	/// Deterministic draw: seeds Unity's global generator with id + key, draws one int in [a, b),
	/// then restores the previous generator state. The same id and key therefore always give the
	/// same value. Pairs with equal sums share a seed, so id 10 with key 2 draws like id 11 with
	/// key 1.
	/// </summary>
	public static int Rand(int a, int b, int id, int key) {
		UnityEngine.Random.State state = UnityEngine.Random.state;
		UnityEngine.Random.InitState(id + key);
		int value = UnityEngine.Random.Range(a, b);
		// Restoring the saved state keeps this draw from shifting the sequence seen by other users
		// of UnityEngine.Random.
		UnityEngine.Random.state = state;
		return value;
	}

	/// <summary>
	/// Float version with the same seeding; Unity's float Range includes both ends, and the Thief
	/// str branch truncates the result.
	/// </summary>
	public static float Rand(float a, float b, int id, int key) {
		UnityEngine.Random.State state = UnityEngine.Random.state;
		UnityEngine.Random.InitState(id + key);
		float value = UnityEngine.Random.Range(a, b);
		UnityEngine.Random.state = state;
		return value;
	}

	// the starlevel can be upgraded
	public int getStarNumUpgradeTimes( int hashcode ){
		int result = 0;
		// The hero must be owned; an unknown hashcode gives a null record here.
		GDEHeroData temp = GetHeroOwnedByHashcode( hashcode );
		result = temp.starNumUpgradeTimes;
		return result;
	}

	// custom data
	public ROHeroData GetHeroDataByID(int id,int starNumUpgradeTimes)
	{

		// Regenerates a hero's stats from its id alone. Each stat is a seeded Rand draw keyed by
		// the id and a per-stat key, so the same id gives the same hero on every call and no stats
		// need saving. The id encodes the career and the base star count. The career branch sets
		// base stats scaled by stars, and chance bonuses and a name follow. starNumUpgradeTimes
		// only raises starNum and canEquipTwoStones; the stat formulas use the base star count.
		if(maleNamesDatas == null){
			maleNamesDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("maleNames");
		}
		if(femaleNamesDatas == null){
			femaleNamesDatas = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("femaleNames");
		}

		// Example: id 312345 gives career 312345 / 100000 = 3.
		int career = id / 100000;					// 角色类型 0 9
		// Base stars come from the remainder: 312345 % 100000 = 12345, and 12345 / 20000 = 0, plus
		// 1 gives 1 star, while remainders from 80000 to 99999 give 5. For a non-negative id this
		// stays within 1 to 5, which keeps the goldRate index in range.
		int initialStarNum = id % 100000 / 20000 + 1;	// 角色品阶星换算 1-5

		ROHeroData RheroData = new ROHeroData();

		// The stored star count includes upgrades: 1 base star plus 2 upgrades gives 3.
		RheroData.starNum = initialStarNum + starNumUpgradeTimes;
		// the knight without defend attribute
		RheroData.def = 0;

		// random the gender
		int genderRand = Rand(0, 100, id, 11);
		// Key 11 draws the gender. The dodge bonus check below reuses key 11 and so sees the same
		// number; a roll above 80 is also above 50, so that bonus goes only to male heroes.
		if(genderRand > 50){
			RheroData.isMale = true;
		}else{
			RheroData.isMale = false;
		}

		// Soldier branch: with 1 star, hp is 7 plus a draw in [6, 8), so 13 or 14.
		if (career == (int)SDConstants.CareerType.Soldier) // 0
		{
			// Gold rate by base star count, indexed by stars − 1.
			int [] goldRate = {1,10,36,66,240}; // max

			RheroData.hp = 7 + Rand(initialStarNum * 6, initialStarNum * 8, id, 1);		
			// str min range -1 - 2
			RheroData.str = Rand(initialStarNum, initialStarNum * 2 + 1, id, 2);		
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);// 角色速度
			RheroData.cri = 3 + Rand(initialStarNum, initialStarNum * 2, id, 4);      	// 角色暴击
			RheroData.criDmg = 30 + Rand(initialStarNum * 2, initialStarNum * 3, id, 5);  	// 暴击伤害
			RheroData.dodge = 0;        	// 角色闪避0
			RheroData.dmgReduction = Rand(initialStarNum - 1, initialStarNum * 3, id, 6);// 伤害减免
			RheroData.dmgReflection = 0;  	// 伤害反射
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 0;  // 魔攻
			RheroData.mgRate = 0;    // 魔暴
			RheroData.mp = 3 + Rand(initialStarNum, initialStarNum * 2, id, 7);       // 魔法恢复
			RheroData.hpRegenPerTurn = 0;    // 生命回复0
		}
		// Mage hp is fixed by stars at 5 + 5·stars, and speed gets an extra 10.
		if (career == (int)SDConstants.CareerType.Mage) // 1
		{
			int [] goldRate = {1,12,40,70,240}; // max 240%
			
			RheroData.hp = 5 + initialStarNum * 5;
			RheroData.str = Rand(initialStarNum, initialStarNum * 2 + 1, id, 1);
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 2) + 10;
			RheroData.cri = 0;
			RheroData.criDmg = 100;
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 1 + Rand(initialStarNum * 4, initialStarNum * 6, id, 3);
			RheroData.mgRate = 0;
			RheroData.mp = 1 + Rand(initialStarNum * 4, initialStarNum * 6, id, 4);
			RheroData.hpRegenPerTurn = 0;
		}
		// Priests get the highest base speed: 150 plus a draw in [10·stars, 15·stars).
		if (career == (int)SDConstants.CareerType.Priest) // 2
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 5 + Rand(initialStarNum * 4, initialStarNum * 6, id, 1);
			RheroData.str = Rand(initialStarNum, initialStarNum * 2 + 1, id, 2);
			RheroData.speed = 150 + Rand(initialStarNum * 10, initialStarNum * 15, id, 3);
			RheroData.cri = 0;
			RheroData.criDmg = 100;
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 5 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 4);
			RheroData.mgRate = 0;
			RheroData.mp = 6 + Rand(initialStarNum * 4, initialStarNum * 5 + 1, id, 5);
			RheroData.hpRegenPerTurn = 0;
		}
		if (career == (int)SDConstants.CareerType.Archer) // 3
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 5 + Rand(initialStarNum * 4, initialStarNum * 6, id, 1);
			RheroData.str = 1 + Rand(initialStarNum * 2, initialStarNum * 5 + 1, id, 2);
			RheroData.speed = 130 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.cri = 2 + Rand(initialStarNum, initialStarNum * 2, id, 4);
			RheroData.criDmg = 20 + Rand(initialStarNum * 3, initialStarNum * 5, id, 5);
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 0;
			RheroData.mgRate = 0;
			RheroData.mp = 3 + Rand(initialStarNum, initialStarNum * 2, id, 6);
			RheroData.hpRegenPerTurn = 0;
		}
		if (career == (int)SDConstants.CareerType.Paladin) // 4
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 7 + Rand(initialStarNum * 6, initialStarNum * 8, id, 1);
			RheroData.str = 2 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 2);
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.cri = 0;
			RheroData.criDmg = 100;
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = Rand(initialStarNum, initialStarNum * 2 + 1, id, 4);
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 0;
			RheroData.mgRate = 0;
			RheroData.mp = Rand(initialStarNum, initialStarNum * 2 + 1, id, 5);
			RheroData.hpRegenPerTurn = Rand(initialStarNum, initialStarNum * 2 + 1, id, 6);
		}
		if (career == (int)SDConstants.CareerType.Thief) // 5
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 5 + Rand(initialStarNum * 3, initialStarNum * 5, id, 1);
			// Uses the float overload of Rand, then truncates. With 2 stars the draw lies in [3.0,
			// 4.0], so str is 1 + 3 = 4, or 1 + 4 only when the draw hits 4 exactly.
			RheroData.str = 1 + (int)Rand(initialStarNum * 1.5f, initialStarNum * 2f, id, 2);
			RheroData.speed = 120 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.cri = 2 + Rand(initialStarNum * 3, initialStarNum * 4, id, 4);
			RheroData.criDmg = 20 + Rand(initialStarNum * 10, initialStarNum * 12, id, 5);
			RheroData.dodge = 3 + Rand(initialStarNum, initialStarNum * 2, id, 6);
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 0;
			RheroData.mgRate = 0;
			RheroData.mp = 3 + Rand(initialStarNum * 3, initialStarNum * 4, id, 7);
			RheroData.hpRegenPerTurn = 0;
		}
		if (career == (int)SDConstants.CareerType.Tramp) // 6
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 5 + Rand(initialStarNum * 8, initialStarNum * 12, id, 1);
			// This line and the speed line both use key 3 with the same range, so str equals speed
			// − 100 for a Tramp.
			RheroData.str = Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			// A 1-star Tramp gets no crit; higher star counts draw from [stars, 2·stars + 3).
			RheroData.cri = initialStarNum > 1 ? Rand(initialStarNum, initialStarNum * 2 + 3, id, 4) : 0;
			RheroData.criDmg = 30 + Rand(initialStarNum * 2, initialStarNum * 3, id, 5);
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 0;
			RheroData.mgRate = 0;
			RheroData.mp = 1 + Rand(initialStarNum * 2, initialStarNum * 3, id, 6);
			RheroData.hpRegenPerTurn = 0;
		}
		if (career == (int)SDConstants.CareerType.Elf) // 7
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			// Elves and Angels start from much higher flat hp and str offsets than the other
			// careers.
			RheroData.hp = 40 + Rand(initialStarNum * 8, initialStarNum * 12, id, 1);
			RheroData.str = 10 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 2);
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.cri = 5 + Rand(initialStarNum, initialStarNum * 2, id, 4);
			RheroData.criDmg = 30 + Rand(initialStarNum * 2, initialStarNum * 3, id, 5);
			RheroData.dodge = 0;
			RheroData.dmgReduction = Rand(initialStarNum - 1, initialStarNum * 3, id, 6);
			RheroData.dmgReflection = Rand(initialStarNum - 1, initialStarNum * 3, id, 7);
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = Rand(initialStarNum * 2, initialStarNum * 3 + 5, id, 8);
			RheroData.mgRate = 0;
			RheroData.mp = 8 + Rand(initialStarNum * 2, initialStarNum * 3, id, 9);
			RheroData.hpRegenPerTurn = 0;
		}

		if (career == (int)SDConstants.CareerType.Angel) // 8
		{
			int [] goldRate = {1,10,36,66,240}; // max
			
			RheroData.hp = 20 + Rand(initialStarNum * 8, initialStarNum * 12, id, 1);
			RheroData.str = 15 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 2);
			RheroData.speed = 100 + Rand(initialStarNum, initialStarNum * 2 + 1, id, 3);
			RheroData.cri = 1 + Rand(initialStarNum, initialStarNum * 2, id, 4);
			RheroData.criDmg = 30 + Rand(initialStarNum * 2, initialStarNum * 3, id, 5);
			RheroData.dodge = 0;
			RheroData.dmgReduction = 0;
			RheroData.dmgReflection = 0;
			RheroData.goldRate = goldRate[initialStarNum - 1];
			RheroData.mgDamage = 10 + Rand(initialStarNum * 5, initialStarNum * 6 + 1, id, 6);
			RheroData.mgRate = 0;
			RheroData.mp = 3 + Rand(initialStarNum * 3, initialStarNum * 5, id, 7);
			RheroData.hpRegenPerTurn = 1 + Rand(initialStarNum, initialStarNum * 2, id, 8);
		}
		
		RheroData.heroid = id;  // 角色ID

		if (RheroData.isMale) {
			// Name rows are picked with key 0 from the gender's table, so a hero id always maps to
			// the same name; the column read is names.
			RheroData.name = maleNamesDatas [Rand (0, maleNamesDatas.Count - 1, id, 0)] ["names"]; // 角色名
		} else {
			RheroData.name = femaleNamesDatas [Rand (0, femaleNamesDatas.Count - 1, id, 0)] ["names"]; // 角色名
		}

		// Heroes above 3 stars, counting upgrades, can hold a second stone.
		RheroData.canEquipTwoStones = RheroData.starNum > 3 ? true : false;
		
		// all random 20%

		if (RheroData.dodge < 3 && Rand(0, 100, id, 11) > 80 ) {
			// Chance bonuses: each stat still below a small threshold gets a boost when its roll
			// is above 80, about 19 ids in 100; hp regeneration needs a roll above 90. Key 13
			// drives both the reflection check and the magic damage check below, so those two
			// checks see the same roll.
			RheroData.dodge += 1 + Rand(initialStarNum, initialStarNum * 2, id, 81);
		}
		if (RheroData.dmgReduction < 3 && Rand(0, 100, id, 12) > 80) {
			RheroData.dmgReduction += Rand(initialStarNum - 1, initialStarNum * 2, id, 82);
		}

		if (RheroData.dmgReflection < 3 && Rand(0, 100, id, 13) > 80) {
			RheroData.dmgReflection += Rand(initialStarNum - 1, initialStarNum * 3, id, 83);
		}
		if (RheroData.mgDamage < 5 && Rand(0, 100, id, 13) > 80) {
			RheroData.mgDamage += 3 + Rand(initialStarNum * 5, initialStarNum * 6 + 1, id, 84);
		}
		if (RheroData.mp < 10 && Rand(0, 100, id, 14) > 80) {
			RheroData.mp += 3 + Rand(initialStarNum * 2, initialStarNum * 3 + 1, id, 85);
		}
		if (RheroData.hpRegenPerTurn < 4 && Rand(0, 100, id, 15) > 90) {
			RheroData.hpRegenPerTurn += 1 + Rand(initialStarNum, initialStarNum * 2, id, 86);
		}

		//easter egg
		if (Rand(0, 100, id, 16) > 50) {
			// Rolls above 50 on keys 16 and 18 add extra str and hp, so roughly half of all ids
			// get each of these.
			RheroData.str += Rand(initialStarNum, initialStarNum * 2, id, 87);
		}
		if (Rand(0, 100, id, 17) > 99) {
			RheroData.str += Rand(initialStarNum*2, initialStarNum * 3, id, 88);
		}
		
		if (Rand(0, 100, id, 18) > 50) {
			RheroData.hp += Rand(initialStarNum * 3, initialStarNum * 4, id, 89);
		}
		if (Rand(0, 100, id, 19) > 99) {
			RheroData.hp += Rand(initialStarNum * 3, initialStarNum *5, id, 90);
		}
		
		return RheroData;
	}

	#endregion

	#region time and subscribe

	// is subscibe
	public bool GetSubscibeState(){
		// Subscription flag kept in PlayerPrefs as 1 or 0.
		return PlayerPrefs.GetInt("isSubscibe", 0) == 1;
	}
	
	/// <summary>
	/// Ending a subscription also turns off the 3x speed setting and resets SDGameManager's gold
	/// rate to 1; starting one only stores the flag.
	/// </summary>
	public void SetSubscibeState(bool isSub){
		if (isSub) {
			PlayerPrefs.SetInt ("isSubscibe", 1);
		} else {
			PlayerPrefs.SetInt ("isSubscibe", 0);
			// init state
			PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled = false ;
			PersistentSingleton<SDGameManager>.Instance.goldRate = 1f;
		}
	}

	// days since the subscriber's last weekly reward
	public int GetDaysSinceLastWeeklyReward(){
		// Whole days between the saved yyyyMMdd date, taken at midnight, and now. With no saved
		// date the default 19700101 gives a very large count. Unparsable text leaves
		// DateTime.MinValue, which gives a larger count still.
		DateTime lastRewardTime;
		DateTime.TryParseExact (PlayerPrefs.GetString ("lastSubscribedWeeklyRewardTime", "19700101"), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out lastRewardTime);
		// TimeSpan.Days truncates, so 1 day and 23 hours counts as 1.
		return getMyCurrTime().Subtract (lastRewardTime).Days;
	}

	/// <summary>
	/// Stores only today's date, so rewards are tracked per calendar day.
	/// </summary>
	public void SaveSubscribedWeeklyRewardTime(){
		PlayerPrefs.SetString ("lastSubscribedWeeklyRewardTime", getMyCurrTime().ToString("yyyyMMdd"));
	}

	/// <summary>
	/// Maps a reward type to its ad unit id string; types without a branch get the standby id.
	/// </summary>
	public string GetLedouAdsUnitByType(SDConstants.AdsRewardType type){
		string result = "YOUR_ADS_UNIT_ID_STANDBY";
		if (type == SDConstants.AdsRewardType.STANDBY) {
			result = "YOUR_ADS_UNIT_ID_STANDBY";
		} else if (type == SDConstants.AdsRewardType.DOUBLECOIN) {
			result = "YOUR_ADS_UNIT_ID_DOUBLE_COIN";
		} else if (type == SDConstants.AdsRewardType.COIN500) {
			result = "YOUR_ADS_UNIT_ID_FREE_COIN_500";
		} else if (type == SDConstants.AdsRewardType.Gem5) {
			result = "YOUR_ADS_UNIT_ID_FREE_GEM_5";
		} else if (type == SDConstants.AdsRewardType.Gem10) {
			result = "YOUR_ADS_UNIT_ID_FREE_GEM_10";
		} else if (type == SDConstants.AdsRewardType.KnightsRefresh) {
			result = "YOUR_ADS_UNIT_ID_REFRESH_KNIGHTS";
		} else if (type == SDConstants.AdsRewardType.GoodsRefresh) {
			result = "YOUR_ADS_UNIT_ID_REFRESH_GOODS";
		} else if (type == SDConstants.AdsRewardType.RandomEquip) {
			result = "YOUR_ADS_UNIT_ID_RANDOM_EQUIP";
		} else if (type == SDConstants.AdsRewardType.FreeCoin) {
			result = "YOUR_ADS_UNIT_ID_FREE_COIN";
		} else if (type == SDConstants.AdsRewardType.UpgadeEquip) {
			result = "YOUR_ADS_UNIT_ID_UPGRADE_EQUIP";
		}

		return result;
	}
	
	/// <summary>
	/// Reads the current time from the Date header of an HTTP response, using the GAME_TIME_SERVER
	/// environment variable or a fixed fallback address, with a 3 second timeout. The call blocks
	/// until the response arrives or the timeout passes. Any failure falls back to the local clock,
	/// including no network or a missing Date header, where the empty string fails to convert.
	/// </summary>
	public DateTime GetDeviceStartTime(){
		System.Net.WebRequest request = null;  
		System.Net.WebResponse respone = null;  
		System.Net.WebHeaderCollection header = null;  
		// 利用异常处理时，如果没有网络或者其他情况不能访问相应网页时可以把时间设置为系统当前时间  
		try {  
			string strDate = string.Empty;  
			request = System.Net.WebRequest.Create(Environment.GetEnvironmentVariable("GAME_TIME_SERVER") ?? "https://www.baidu.com");  
			request.Timeout = 3000 ;//设置超时时间为3000ms  
			request.Credentials = System.Net.CredentialCache.DefaultCredentials;  
			respone = request.GetResponse();  
			// 从服务器上获取当前标准时间  
			// 下面是获取服务器上的时间的过程，只有获取到http响应的头时就停止获取，避免把整个网页的内容都加载下来浪费资源和时间  
			header = respone.Headers;  
			foreach (string key in header.AllKeys)  
			{  
				if (key == "Date")  
				{  
					strDate = header[key];  
				}  
			}  
			DateTime dt = Convert.ToDateTime(strDate);  
			Debug.Log("PELNOLIX NET REAL TIME:" + dt);
			
			return dt;  
		}  
		catch (System.Exception) {  
			// Local clock fallback for any exception in the request, the header read or the
			// conversion.
			return System.DateTime.Now ;
		}  
	}

	/// <summary>
	/// Game clock: SDGameManager's deviceStartTime plus deviceUseTime seconds. A negative
	/// deviceUseTime means there is no reference time yet, and the local clock is used instead.
	/// Offline time, reward dates and new hero hashcodes all read this clock.
	/// </summary>
	public DateTime getMyCurrTime(){
		if (PersistentSingleton<SDGameManager>.Instance.deviceUseTime < 0 ) {
			return System.DateTime.Now ;
		}

		return PersistentSingleton<SDGameManager>.Instance.deviceStartTime.AddSeconds(PersistentSingleton<SDGameManager>.Instance.deviceUseTime) ;
	}

	#endregion
}
