// Guild and economy (HomeScene): the buildings, the bag, the forge, the daily store, the jobs and the
// congress. The game saves its data once a minute (RTSaveDataPerMin), so a test waits for that save
// before it restarts.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a new player through Home() and drives the game with Harness.Type scripts
/// of taps and waits, handing out coins, gems and items with direct SDDataManager calls; most then
/// use SaveAndRestart to check that the change survives.
/// </summary>
public class GuildTests
{
	/// <summary>
	/// Reads SDDataManager.Instance on every use, so after SaveAndRestart it gives whatever
	/// instance exists then rather than one held from before.
	/// </summary>
	static SDDataManager Data { get { return SDDataManager.Instance; } }

	// A new player at HomeScene.
	static void Home()
	{
		Harness.NewPlayerAtHome();
	}

	// The game's minute save, then the player starts again and returns home.
	static void SaveAndRestart()
	{
		// The wait is one second past the minute, so the timed save has run at least once after
		// the test's last change and before Restart.
		Harness.Type("wait 61");
		Harness.Restart();
		// After the restart the player is brought home by tapping buttonStart, with waits so the
		// scenes can load.
		Harness.Type("wait 2", "tap buttonStart", "wait 2");
	}


	static int Handhelds(int id)
	{
		// Sums num over the matching unequipped entries, so a stack counts by its size and an id
		// that is not held gives 0.
		return Data.GetAllUnequipHandheld().Where(h => h.id == id).Sum(h => h.num);
	}

	// Sword 1011 (level 1, rarity 1, worth 100) n times, as a forge or a drop gives it.
	static void GiveSwords(int n)
	{
		// The type argument is the game's own lookup of the type name, cast to int; n is the count
		// added.
		Data.addHandheld(1011, 1, (int)Data.getHandheldTypeByString("剑"), n);
	}

	[Fact]
	public void BuildingsRaiseTheCastleAndTheHireCap()
	{
		Home();
		// A new player's 1000 coins plus 9000 make the 10000 that the spending check below starts
		// from.
		Data.ChangeCoin(9000);
		int hireCap = Data.getMaxKnightHireNum();
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague upgradeBtnTapped", "wait 1");
		// The first wall level is bought; the second is refused until the guild reaches level 2,
		// and the wall stays at 1.
		Harness.Type("tap wallUpgradeBtn");
		Assert.Equal(SDGameManager.T("LV.") + "1/30", Harness.Text("wallLvText"));
		Assert.Contains(string.Format(SDGameManager.T("UpgradeGuildFirst"), 2), Harness.Type("tap wallUpgradeBtn", "screen"));

		// With the wall, nine buildings go up one level each; the checks below expect this to put
		// the castle at 3, raise the hire cap by 3 and spend 900 coins.
		foreach (string building in new[] { "garden", "congressHall", "knightResidence", "knightRestaurant", "altar", "stable", "utilityRoom", "mageHall" })
		{
			Harness.Type("tap " + building + "UpgradeBtn");
		}
		Assert.Equal(3, Data.getMainCastleLevel());
		Assert.Equal(SDGameManager.T("LV.") + "3/30", Harness.Text("RTDecorationPanel/mainCastleLvText"));
		Assert.Equal(hireCap + 3, Data.getMaxKnightHireNum());
		Assert.Equal(10000 - 900, Data.GetCoin());

		// Takes away exactly the current balance and leaves 0, whatever it was, so the next wall
		// upgrade fails for lack of coins.
		Data.ChangeCoin(-Data.GetCoin());
		Assert.Contains(SDGameManager.T("CoinsNotEnough"), Harness.Type("tap wallUpgradeBtn", "screen"));
		Assert.Equal(1, Data.getDecoWallLv());
		Harness.Type("tap RTDecorationPanel closeBtnTapped");
		// After the panel is closed, the home screen's guild label shows level 3.
		Assert.Equal(SDGameManager.T("Guild") + ":" + SDGameManager.T("LV.") + 3, Harness.Text("SDHomeScene/mainCastleLvText"));

		SaveAndRestart();
		// The castle level, the hire cap and the mage hall's single level from the loop all come
		// back from the save.
		Assert.Equal(3, Data.getMainCastleLevel());
		Assert.Equal(hireCap + 3, Data.getMaxKnightHireNum());
		Assert.Equal(1, Data.getDecoMageHallLv());
	}

	[Fact]
	public void BagBrowsesByTypeAndSellsOneAllOrQuickly()
	{
		Home();
		GiveSwords(3);
		Data.addArmor(1011, 1, (int)Data.getArmorTypeByString("重甲"), 2);
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague bagBtnTapped", "wait 1");
		// The count leaves the armors out: it drops from 2 to 1 when the sword stack is sold,
		// while both armors remain.
		Assert.Equal("容量:2/20", Harness.Text("RTBagPanel/numText"));
		Assert.Equal("X3", Harness.Text("bagItem0/numText"));

		// Selling one of the three swords takes the coins from 1000 to 1010, so a sword sells for
		// 10.
		Harness.Type("tap bagItem0", "wait 1", "tap RTBagItemDetail sellOneBtnTapped");
		Assert.Equal(2, Handhelds(1011));
		Assert.Equal(1010, Data.GetCoin());
		// The two swords left bring 20 more, making 1030, and the bag count drops to one entry.
		Harness.Type("tap RTBagItemDetail sellAllBtnTapped", "wait 1");
		Assert.Equal(0, Handhelds(1011));
		Assert.Equal(1030, Data.GetCoin());
		Assert.Equal("容量:1/20", Harness.Text("RTBagPanel/numText"));

		// In quick-sell mode the armor tab shows the two armors as one stack priced 20 in all; one
		// tap on its panel sells both, taking the coins from 1030 to 1050.
		Harness.Type("tap RTBagPanel armorTypeBtnTapped", "tap RTBagPanel quickSellBtnTapped");
		Assert.Equal("X2", Harness.Text("bagItem0/numText"));
		Assert.Equal("20", Harness.Text("bagItem0/quickSellPanel/quickSellPriceText"));
		Harness.Type("tap bagItem0/quickSellPanel");
		Assert.Empty(Data.GetAllUnequipArmors());
		Assert.Equal(1050, Data.GetCoin());

		SaveAndRestart();
		Assert.Equal(1050, Data.GetCoin());
		Assert.Equal(0, Handhelds(1011));
	}

	[Fact]
	public void APermanentPotionStrengthensTheKnightChosen()
	{
		Home();
		// 5001 is the hashcode the knight is looked up by below.
		Data.setHeroOwned(1001, 1, 0, 5001, "Lancelot", 10);
		Data.addPotion(10086, false, 2);
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague bagBtnTapped", "wait 1", "tap RTBagPanel propTypeBtnTapped");
		// One of the two 10086 potions is used on the knight in select slot 0, which adds 20 to
		// its hpPotionAdd and leaves 1 potion.
		Harness.Type("tap bagItem0", "wait 1", "tap RTBagItemDetail useBtnTapped", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		Assert.Equal(20, Data.GetHeroOwnedByHashcode(5001).hpPotionAdd);
		Assert.Equal(1, Data.getPotionNum(10086));

		SaveAndRestart();
		Assert.Equal(20, Data.GetHeroOwnedByHashcode(5001).hpPotionAdd);
	}

	[Fact]
	public void BagSlotsAreBoughtRowByRow()
	{
		Home();
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague bagBtnTapped", "wait 1");
		// Row 5 shows 40.0K: 1000 coins fall short, and after 39000 more the unlock takes exactly
		// 40000, leaving 0.
		Assert.Equal("40.0K", Harness.Text("bagGroup5/priceText"));
		Assert.Contains(SDGameManager.T("CoinsNotEnough"), Harness.Type("tap bagGroup5/unlockBtn", "screen"));
		Data.ChangeCoin(39000);
		Harness.Type("tap bagGroup5/unlockBtn");
		Assert.Equal(20 + SDConstants.bagItemUnlockedNumPerTime, Data.getHandheldUnlockedNum());
		Assert.Equal(0, Data.GetCoin());
		Assert.Equal("容量:1/" + Data.getHandheldUnlockedNum(), Harness.Text("RTBagPanel/numText"));

		SaveAndRestart();
		Assert.Equal(20 + SDConstants.bagItemUnlockedNumPerTime, Data.getHandheldUnlockedNum());
	}

	// The forge unlocked for 500 coins and open on its weapons.
	static void OpenForge()
	{
		Harness.Type("tap SDHomeScene ForgeBtnTapped", "tap ConfirmBtn", "tap ConfirmBtn", "wait 1");
	}

	// Materials for n level-1 weapons (10006 x3, 10001 x2, 10011 x1 each).
	static void GiveWeaponMaterials(int n)
	{
		Data.addMaterial(10006, 3 * n);
		Data.addMaterial(10001, 2 * n);
		Data.addMaterial(10011, n);
	}

	// The weapons in the bag besides the special one every player starts with (9999).
	static System.Collections.Generic.List<GameDataEditor.GDEHandheldData> Weapons()
	{
		// Leaving out 9999 lets the counts of forged weapons start at 0.
		return Data.GetAllUnequipHandheld().Where(h => h.id != 9999).ToList();
	}

	[Fact]
	public void TheForgeIsBoughtThenForgesOneAndTen()
	{
		Home();
		// 1000 less 600 leaves 400, short of the forge's 500, so the purchase is refused and
		// ForgeLockState stays 0.
		Data.ChangeCoin(-600);
		Assert.Contains(SDGameManager.T("CoinsNotEnough"), Harness.Type("tap SDHomeScene ForgeBtnTapped", "tap ConfirmBtn", "screen"));
		Assert.Equal(0, PlayerPrefs.GetInt("ForgeLockState", 0));
		// Dismisses the refusal before the coins are given back.
		Harness.Type("tap ConfirmBtn");
		Data.ChangeCoin(600);
		OpenForge();
		Assert.Equal(1, PlayerPrefs.GetInt("ForgeLockState", 0));
		Assert.Equal(500, Data.GetCoin());
		Assert.NotNull(Player.Find("RTForgeMaterial"));
		Assert.Contains(SDGameManager.T("ResourcesNotEnough"), Harness.Type("tap RTForgeMaterial produceBtnTapped", "screen"));

		// These are materials for 11 weapons: one single forge, then a forge of ten.
		GiveWeaponMaterials(11);
		Harness.Type("tap RTForgeMaterial produceBtnTapped", "wait 3");
		Assert.NotNull(Player.Find("RTForgeSuccess"));
		Assert.Equal(1, Weapons().Sum(h => h.num));
		// One forge used 3 of the 33 of material 10006, leaving 30; the forge of ten uses the
		// other 30.
		Assert.Equal(30, Data.getMaterialNum(10006));
		Harness.Type("tap RTForgeSuccess closeBtnTapped", "tap RTForgeMaterial produceTenBtnTapped", "wait 3");
		// forgeTenItem9 is the tenth result, counting from 0.
		Assert.NotNull(Player.Find("forgeTenItem9"));
		Assert.Equal(11, Weapons().Sum(h => h.num));
		Assert.Equal(0, Data.getMaterialNum(10006));
		// forgeExp rises by one for each weapon forged: 1 + 10.
		Assert.Equal(11, Data.playerData.forge.forgeExp);

		SaveAndRestart();
		Assert.Equal(11, Weapons().Sum(h => h.num));
		Assert.Equal(1, PlayerPrefs.GetInt("ForgeLockState", 0));
	}

	[Fact]
	public void TheForgeLevelIsBoughtWithCoinsAndGems()
	{
		Home();
		OpenForge();
		Assert.Equal("0/10", Harness.Text("RTForgePanel/expText"));
		// With no gems, the level upgrade is refused.
		Assert.Contains(SDGameManager.T("DiamondNotEnough"), Harness.Type("tap RTForgePanel upgradeBtnTapped", "tap ConfirmBtn", "screen"));
		// With exactly 3 gems, the upgrade takes them all plus 100 of the 500 coins left after
		// buying the forge, as the checks below expect.
		Data.ChangeGem(3);
		Harness.Type("tap RTForgePanel upgradeBtnTapped", "tap ConfirmBtn", "wait 1");
		Assert.Equal(2, Data.getForgeLevel());
		Assert.Equal("2", Harness.Text("RTForgePanel/forgeLevel"));
		Assert.Equal(400, Data.GetCoin());
		Assert.Equal(0, Data.GetGem());

		SaveAndRestart();
		Assert.Equal(2, Data.getForgeLevel());
	}

	// The id a forged weapon upgrades to (0 at the top of its line).
	static int NextUpgrade(int id)
	{
		// First throws if the id has no row in the handheld table, which fails the test.
		return Data.getInteger(Data.ReadFromCSV("handheld").First(h => h["id"] == id.ToString())["nextUpgradeId"]);
	}

	[Fact]
	public void AJustForgedItemIsUpgradedForGemsSevenTimesInTen()
	{
		Home();
		OpenForge();
		GiveWeaponMaterials(1);
		// Seeds Random before the forge so that every run repeats the same rolls.
		Random.InitState(1);
		Harness.Type("tap RTForgeMaterial produceBtnTapped", "wait 3");
		// Single throws unless exactly one weapon besides 9999 is held.
		int forged = Weapons().Single().id;
		// The forged weapon must have a next id, or there would be nothing to upgrade to.
		Assert.NotEqual(0, NextUpgrade(forged));
		Assert.NotNull(Player.Find("RTForgeSuccess/upgradeBtn/adsBtn"));
		Assert.Contains(SDGameManager.T("DiamondNotEnough"), Harness.Type("tap RTForgeSuccess/upgradeBtn gemBtnTapped", "screen"));

		// A roll of 0..99 below 70 upgrades: one seed that fails, one that succeeds.
		int fail = Enumerable.Range(0, 100).First(seed => { Random.InitState(seed); return Random.Range(0, 100) >= 70; });
		int pass = Enumerable.Range(0, 100).First(seed => { Random.InitState(seed); return Random.Range(0, 100) < 70; });
		// The two tries use up all 4 gems, as the last check expects.
		Data.ChangeGem(4);
		// The seed is set right before the tap, so the test relies on the upgrade's roll being the
		// next Random.Range(0, 100) call.
		Random.InitState(fail);
		Assert.Contains(SDGameManager.T("Upgrade_Equip_Fail_Retry"), Harness.Type("tap RTForgeSuccess/upgradeBtn gemBtnTapped", "screen"));
		// A failed try leaves the weapon as it was.
		Assert.Equal(forged, Weapons().Single().id);
		Random.InitState(pass);
		Assert.Contains(SDGameManager.T("UpgradeSuccess"), Harness.Type("tap RTForgeSuccess/upgradeBtn gemBtnTapped", "screen"));
		Assert.Equal(NextUpgrade(forged), Weapons().Single().id);
		Assert.Equal(0, Data.GetGem());

		SaveAndRestart();
		Assert.Equal(NextUpgrade(forged), Weapons().Single().id);
	}

	[Fact]
	public void TheStoreSellsTheDayGoodsAndRerollsForGems()
	{
		Home();
		// With the new player's 1000, this makes 101000, the base for the price check below.
		Data.ChangeCoin(100000);
		Harness.Type("tap SDHomeScene storeBtnTappped", "wait 1");
		// Slot 4 must be goodType 3, which the test then counts as a potion through getPotionNum.
		Assert.Equal(3, Data.getGood(4).goodType);
		int potion = Data.getGood(4).id;
		Harness.Type("tap storeItem4", "wait 1");
		// The price is read from the slot itself, so the coin check does not depend on which goods
		// the day offers.
		int price = Player.Find("storeItem4").GetComponent<SDSingleEquipItem>().buyPrice;
		Harness.Type("tap RTStoreItemDetail buyBtnTapped", "wait 1");
		Assert.Equal(1, Data.getPotionNum(potion));
		Assert.Equal(101000 - price, Data.GetCoin());
		Assert.True(Data.getGood(4).isSold);
		Assert.Equal(SDGameManager.T("Sold"), Harness.Text("storeItem4/buyPriceText"));

		Assert.Contains(SDGameManager.T("DiamondNotEnough"), Harness.Type("tap RTStorePanel refreshByGemBtnTapped", "screen"));
		// With exactly 10 gems, the reroll spends them all and puts the sold slot back on sale.
		Data.ChangeGem(10);
		Harness.Type("tap RTStorePanel refreshByGemBtnTapped");
		Assert.False(Data.getGood(4).isSold);
		Assert.Equal(0, Data.GetGem());

		SaveAndRestart();
		Assert.Equal(1, Data.getPotionNum(potion));
	}

	[Fact]
	public void TheFreeItemOfTheDayComesForAnAdOnce()
	{
		Home();
		Harness.Type("tap SDHomeScene storeBtnTappped", "wait 1", "tap getRandomEquipBtn", "wait 1");
		// Weapons other than 9999, armors and stones together hold exactly the one free item.
		int owned = Weapons().Count + Data.GetAllUnequipArmors().Count + Data.GetAllUnequipStones().Count;
		Assert.Equal(1, owned);
		Assert.NotNull(Player.Find("RTStoreItemDetail"));
		// After the store is closed and opened again, the free button is no longer there.
		Harness.Type("tap RTStoreItemDetail closeBtnTapped", "tap RTStorePanel closeBtnTapped", "wait 1", "tap SDHomeScene storeBtnTappped", "wait 1");
		Assert.Null(Player.Find("getRandomEquipBtn"));
	}

	[Fact]
	public void JobsAreBoughtUpgradedAndPayGoldOverTime()
	{
		Home();
		// Unlocking the jobs takes 200 of the 1000 coins, leaving 800, and sets JobsLockState to
		// 1.
		Harness.Type("tap SDHomeScene dispatchBtnTapped", "tap ConfirmBtn", "tap ConfirmBtn", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("JobsLockState", 0));
		Assert.Equal(800, Data.GetCoin());
		// The first level of job1 costs 20, taking the coins from 800 to 780.
		Harness.Type("tap job1 upgradeBtnTapped");
		Assert.Equal(1, Data.getJobsUnlockLv(0));
		Assert.Equal(780, Data.GetCoin());
		// Collecting before any gold has built up is refused.
		Assert.Contains(SDGameManager.T("CoinsNotReady"), Harness.Type("tap job1 collectBtnTapped", "screen"));

		// After 41 seconds job1 holds 6 of its 50; collecting adds those 6, taking the coins from
		// 780 to 786.
		Harness.Type("wait 41");
		Assert.Equal(SDGameManager.T("Capacity") + ":6/50", Harness.Text("job1/capacityText"));
		Harness.Type("tap job1 collectBtnTapped");
		Assert.Equal(786, Data.GetCoin());
		// The second level costs 40, taking the coins from 786 to 746, and job6's upgrade costs
		// more than that.
		Harness.Type("tap job1 upgradeBtnTapped");
		Assert.Equal(2, Data.getJobsUnlockLv(0));
		Assert.Equal(746, Data.GetCoin());
		Assert.Contains(SDGameManager.T("CoinsNotEnough"), Harness.Type("tap job6 upgradeBtnTapped", "screen"));

		SaveAndRestart();
		Assert.Equal(2, Data.getJobsUnlockLv(0));
		Assert.Equal(1, PlayerPrefs.GetInt("JobsLockState", 0));
	}

	[Fact]
	public void CongressQuestsAreAcceptedAndTurnedIn()
	{
		Home();
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague congressBtnTapped", "wait 1");
		// The first NPC starts ready to give its quest; its state is an int here, hence the cast.
		Assert.Equal((int)SDConstants.NPCState.MissionCanDispatch, Data.getNpcs()[0].state);
		// Tapping the NPC, going through its dialog and confirming accepts the quest.
		Harness.Type("tap RTCongressNPC0", "wait 2", "tap SLDialogManager DialogButtoTapped", "tap ConfirmBtn", "wait 1");
		Assert.Equal(SDConstants.NPCState.MissionDispatched, Data.getNpcState(0));

		// Three hires are counted directly, which completes this first quest once the panel is
		// opened again.
		for (int i = 0; i < 3; i++) Data.addTargetHireNum();
		Harness.Type("tap RTCongressPanel closeBtnTapped", "wait 1", "tap RTLeague congressBtnTapped", "wait 1");
		Assert.Equal(SDConstants.NPCState.MissionDone, Data.getNpcState(0));
		Harness.Type("tap RTCongressNPC0", "wait 2", "tap SLDialogManager DialogButtoTapped", "tap ConfirmBtn", "wait 1");
		// Turning the quest in pays 1000 coins (1000 to 2000) and 10 gems, and moves
		// mainMissionProgress and the NPC's target on by one.
		Assert.Equal(2000, Data.GetCoin());
		Assert.Equal(10, Data.GetGem());
		Assert.Equal(SDConstants.firstTargetId + 1, PlayerPrefs.GetInt("mainMissionProgress", 0));
		Assert.Equal(SDConstants.firstTargetId + 1, Data.getNpcs()[0].targetId);

		SaveAndRestart();
		Assert.Equal(2000, Data.GetCoin());

		// The chain's eighth quest is one this version counts: it is done and the ninth follows.
		Data.setNpcState(0, SDConstants.NPCState.Idle);
		PlayerPrefs.SetInt("mainMissionProgress", SDConstants.firstTargetId + 7);
		Data.SetMaxPassLevel(45);
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1", "tap RTLeague congressBtnTapped", "wait 1");
		// Two rounds of the NPC taps are needed before targetId reaches firstTargetId + 8.
		for (int i = 0; i < 2; i++) Harness.Type("tap RTCongressNPC0", "wait 2", "tap SLDialogManager DialogButtoTapped", "tap ConfirmBtn", "wait 1");
		Assert.Equal(SDConstants.firstTargetId + 8, Data.getNpcs()[0].targetId);
	}
}
