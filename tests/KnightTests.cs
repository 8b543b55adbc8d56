// Knights: the battle team, hiring, rare knights, the knight list and detail, gear and dismissal,
// training and star-up (HomeScene).
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a wiped data folder through League, and all of them share
/// SDDataManager.Instance; what the game keeps is checked only through SaveAndRestart.
/// </summary>
public class KnightTests
{
	/// <summary>
	/// This reads SDDataManager.Instance on each access and never stores it, so after a restart the
	/// tests query whichever instance is current then.
	/// </summary>
	static SDDataManager Data { get { return SDDataManager.Instance; } }

	// A new player at HomeScene, with the league panel open.
	static void League()
	{
		Harness.NewPlayerAtHome();
		Harness.Type("tap SDHomeScene LeagueBtnTapped", "wait 1");
	}

	// A soldier of that star count joins the guild, as a hire does.
	static int Give(int n, int exp = 0, int star = 1)
	{
		// The hash identifies the knight in the team and the guild: Give(1) gives 5001 and Give(2)
		// gives 5002.
		int hash = 5000 + n;
		// The star count sets the id's twenty-thousands: Give(1) is id 1001, and Give(2, 0, 2) is
		// 20000 + 1000 + 2 = 21002.
		Data.setHeroOwned((star - 1) * 20000 + 1000 + n, star, exp, hash, "Knight" + n, 10);
		return hash;
	}

	// The game saves its data once a minute (RTSaveDataPerMin); then the player quits and starts again.
	static void SaveAndRestart()
	{
		// Sixty-one seconds lets a full minute pass, so the changes are saved before the restart
		// reads them back.
		Harness.Type("wait 61");
		Harness.Restart();
	}


	[Fact]
	public void SeatAKnightAndBuySeatsInOrder()
	{
		League();
		int hash = Give(1);
		Harness.Type("tap seat0", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		Assert.Equal(hash, Data.GetHeroTeam()[0]);
		Assert.Equal(SDGameManager.GetTranslation(Data.GetHeroDataByID(1001, 0).name), Harness.Text("seat0/nameText"));

		Assert.Contains("UnlockPreFirst", Harness.Type("tap seat2/unlockBtn", "screen"));
		Harness.Type("tap seat1/unlockBtn");
		Assert.Equal(800, Data.GetCoin());
		// Buying seat 1 left 800 coins, and with those 800 seat 2 reports CoinsNotEnough.
		Assert.Contains("CoinsNotEnough", Harness.Type("tap seat2/unlockBtn", "screen"));
		Assert.Null(Player.Find("seat1/unlockBtn"));

		SaveAndRestart();
		Assert.Equal(hash, Data.GetHeroTeam()[0]);
		// The bought seat is kept as the PlayerPrefs key seatUnlocked1, set to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("seatUnlocked1", 0));
		Assert.Equal(800, Data.GetCoin());
	}

	[Fact]
	public void HireAKnightFreeInTheTutorialThenForCoins()
	{
		League();
		// In the tutorial a knight the player cannot pay for comes free.
		Data.ChangeCoin(-Data.GetCoin());
		// Coins go to 0 first, so the hire counts as free only if the balance is still 0 after it.
		Harness.Type("tap hireBtn", "wait 1", "tap hireItem0/employerBtn", "wait 1");
		// The panel's name is read before the hire, then matched against the YouGot message and
		// the first owned knight's translated name.
		string name = Harness.Text("RTHeroInfo/heroName");
		string screen = Harness.Type("tap RTHeroInfo hireBtnTapped", "screen");
		Assert.Contains("YouGot " + name, screen);
		Assert.Equal(0, Data.GetCoin());
		Assert.Equal(name, SDGameManager.T(Data.GetHeroOwned()[0].name));
		Assert.True(Player.Find("hireItem0/employerEmptyText") != null);

		// A hired slot takes no tap; the next hire costs its price.
		Harness.Type("tap hireItem0/employerBtn", "wait 1");
		Assert.Null(Player.Find("RTHeroInfo"));
		Data.ChangeCoin(100000);
		Harness.Type("tap hireItem1/employerBtn", "wait 1");
		// The price comes from the panel's RTHeroInfo, so the check holds whatever this employer
		// costs.
		int price = Player.Find("RTHeroInfo").GetComponent<RTHeroInfo>().buyprice_gold;
		Harness.Type("tap RTHeroInfo hireBtnTapped");
		Assert.Equal(100000 - price, Data.GetCoin());

		SaveAndRestart();
		Assert.Equal(2, Data.GetHeroOwned().Count);
		Assert.Equal(1, PlayerPrefs.GetInt("tut_hire", 0));
	}

	[Fact]
	public void RefreshEmployersFreeOrByGemAndTheHireCapHolds()
	{
		League();
		Harness.Type("tap hireBtn", "wait 1", "tap freeRefreshBtn");
		Assert.Null(Player.Find("freeRefreshBtn"));
		// In the tutorial (the home's ad button hidden) the ad refresh plays its video, then new employers.
		int employer = Data.getEmployer(0).employerId;
		Harness.Type("tap adsRefreshBtn", "wait 1");
		// The ad refresh must replace slot 0's employer; NewGame seeds Random with 0, so the new
		// draw is the same on every run.
		Assert.NotEqual(employer, Data.getEmployer(0).employerId);
		// Only the leading yyyyMMdd is compared with the game clock's day.
		Assert.Equal(Data.getMyCurrTime().ToString("yyyyMMdd"), PlayerPrefs.GetString("employersRefreshTime", "").Substring(0, 8));

		Data.ChangeGem(3);
		Harness.Type("tap gemRefreshBtn");
		// From 3 gems one refresh leaves 1; at 1 gem the next tap is refused and charges nothing.
		Assert.Equal(1, Data.GetGem());
		Assert.Contains("DiamondNotEnough", Harness.Type("tap gemRefreshBtn", "screen"));
		Assert.Equal(1, Data.GetGem());

		// Fills the guild up to its cap; from an empty guild with a cap of 4, this gives the
		// hashes 5000 to 5003.
		for (int i = Data.getCurrentHireNum(); i < Data.getMaxKnightHireNum(); i++) Give(i);
		Harness.Type("tap hireItem0/employerBtn", "wait 1");
		Assert.Contains("GuildFull", Harness.Type("tap RTHeroInfo hireBtnTapped", "screen"));
		Assert.Equal(Data.getMaxKnightHireNum(), Data.GetHeroOwned().Count);
	}

	[Fact]
	public void RecruitRareKnightsForCoinsOnceADayOrForGems()
	{
		League();
		Harness.Type("tap hireBtn", "wait 1", "tap rareKnightBtn", "wait 1");
		Assert.Contains("CoinsNotEnough", Harness.Type("tap rare3StarBtn", "screen"));
		Assert.Empty(Data.GetHeroOwned());

		// A second tap during the draw's animation hires and charges nothing more.
		Data.ChangeCoin(10000);
		Harness.Type("tap rare3StarBtn", "wait 1", "tap rare3StarBtn", "wait 3");
		Assert.Single(Data.GetHeroOwned());
		// Of the added 10000, exactly 1000 coins are left after the one draw.
		Assert.Equal(1000, Data.GetCoin());
		// Once the draw's animation has ended, a second coin draw on the same day gives
		// DAILY_HIRE_DONE.
		Assert.Contains("DAILY_HIRE_DONE", Harness.Type("wait 3", "tap rare3StarBtn", "screen"));
		Assert.Single(Data.GetHeroOwned());

		Assert.Contains("DiamondNotEnough", Harness.Type("wait 3", "tap rare5StarBtn", "screen"));
		Data.ChangeGem(SDConstants.hire5StarKnightGem);
		Harness.Type("tap rare5StarBtn", "wait 3");
		Assert.Equal(0, Data.GetGem());
		// Index 1 is the five-star knight, and index 0 is the one from the coin draw.
		GDEHeroData five = Data.GetHeroOwned()[1];
		Assert.Equal(5, Data.GetHeroDataByID(five.id, 0).starNum);
		Assert.Equal(SDGameManager.T(five.name), Harness.Text("rareHeroInfoPanel/heroName"));

		SaveAndRestart();
		Assert.Equal(2, Data.GetHeroOwned().Count);
		// The date is stored as exactly the yyyyMMdd day, unlike the employer refresh time.
		Assert.Equal(Data.getMyCurrTime().ToString("yyyyMMdd"), PlayerPrefs.GetString("knightDailyRefreshTime", ""));
	}

	[Fact]
	public void BrowseSortAndSeeAKnightsDetail()
	{
		League();
		// Knight1 has one star and 5000 exp; Knight2 has two stars and no exp.
		Give(1, 5000);
		Give(2, 0, 2);
		Harness.Type("tap knightBtn", "wait 1");
		// Each order is checked only by the first tile: Knight1 by default, Knight2 by level,
		// Knight1 by fight force.
		Assert.Equal("Knight1", Harness.Text("RTKnightManagePanel/item0/nameText"));
		Harness.Type("tap sortByLevelBtn");
		Assert.Equal("Knight2", Harness.Text("RTKnightManagePanel/item0/nameText"));
		Harness.Type("tap sortByFightForceBtn");
		Assert.Equal("Knight1", Harness.Text("RTKnightManagePanel/item0/nameText"));

		// After the fight-force sort, the second tile is Knight2.
		Harness.Type("tap RTKnightManagePanel/item1", "wait 1");
		Assert.Equal("Knight2", Harness.Text("SDHeroDetail/nameText"));
		Assert.Equal("LV.1", Harness.Text("SDHeroDetail/levelText"));
		Assert.Equal("30", Harness.Text("SDHeroDetail/hpText"));
		// Two stars: the first two skills.
		Assert.NotNull(Player.Find("SDHeroDetail/skill1"));
		Assert.Null(Player.Find("SDHeroDetail/skill2"));
		Harness.Type("tap SDHeroDetail/skillPanel", "wait 1");
		Assert.NotEqual("", Harness.Text("SDSkillDetailController/skillName0"));
	}

	[Fact]
	public void EquipUnequipAndDismissReturnsGearToTheBag()
	{
		League();
		int hash = Give(1);
		int heavy = (int)Data.getArmorTypeByString("重甲");
		Data.addArmor(1011, 1, heavy);
		Harness.Type("tap knightBtn", "wait 1", "tap RTKnightManagePanel/item0", "wait 1", "tap armorBtn", "wait 1");
		// No emptyPanel on the first tile means the armor is listed for choosing.
		Assert.Null(Player.Find("SDEquipSelect/item0/emptyPanel"));
		Harness.Type("tap SDEquipSelect/item0", "wait 1");
		Assert.Equal(1011, Data.GetHeroEquipArmor(hash).equipId);
		Assert.Empty(Data.GetAllUnequipArmors(false));
		Assert.Equal(Data.getEquipNameTranslation("Copper Plate Armor"), Harness.Text("armorBtn/armorText"));

		Harness.Type("tap armorBtn", "wait 1", "tap SDEquipSelect/removeBtn", "wait 1");
		Assert.Equal(0, Data.GetHeroEquipArmor(hash).equipId);
		Assert.Single(Data.GetAllUnequipArmors(false));

		// The armor is equipped again before the dismissal, so the one unequipped armor afterwards
		// shows that firing a knight returns its gear.
		Harness.Type("tap armorBtn", "wait 1", "tap SDEquipSelect/item0", "wait 1", "tap fireBtn", "tap ConfirmBtn", "wait 1");
		Assert.Empty(Data.GetHeroOwned());
		Assert.Single(Data.GetAllUnequipArmors(false));
		// The emptied tile shows no name, and a tap on it opens nothing.
		Assert.Null(Player.Find("RTKnightManagePanel/item0/nameText"));
		Assert.DoesNotContain("error", Harness.Type("tap RTKnightManagePanel/item0", "wait 1"));
		Assert.Null(Player.Find("SDHeroDetail"));

		SaveAndRestart();
		Assert.Empty(Data.GetHeroOwned());
		Assert.Single(Data.GetAllUnequipArmors(false));
	}

	[Fact]
	public void TrainAKnightByConsumingAnother()
	{
		League();
		int trained = Give(1);
		int consumed = Give(2, 300);
		// An add button tapped before the knight to train is picked gives SelectTrainKnight.
		Assert.Contains("SelectTrainKnight", Harness.Type("tap trainBtn", "wait 1", "tap trainItem0/addBtn", "screen"));
		Harness.Type("tap emptyKnightPanel", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		Harness.Type("tap trainItem0/addBtn", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		// The fodder's exp is read from its train item, and the trained knight's exp must equal it
		// afterwards.
		int exp = Player.Find("trainItem0").GetComponent<RTSingleTrainItem>().itemTrainExp;
		Harness.Type("tap startTrainBtn", "wait 10");
		Assert.Equal(exp, Data.GetHeroOwnedByHashcode(trained).exp);
		// The level text is cut at '/' and stripped of "LV.", so "LV.3/10" gives 3.
		Assert.Equal(Data.getLevelByExp(exp), int.Parse(Harness.Text("RTTrainPanel/levelText").Split('/')[0].Replace("LV.", "")));
		Assert.Equal(995, Data.GetCoin());
		Assert.Null(Data.GetHeroOwned().FirstOrDefault(h => h.hashCode == consumed));

		SaveAndRestart();
		Assert.Single(Data.GetHeroOwned());
		Assert.Equal(exp, Data.GetHeroOwnedByHashcode(trained).exp);
	}

	[Fact]
	public void StarUpWithBadgesUnlocksTheNextSkill()
	{
		League();
		int hash = Give(1);
		Harness.Type("tap SDHomeScene fieldBtnTappped", "wait 1", "tap altarBtn", "wait 1", "tap emptyKnightPanel", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		Assert.NotNull(Player.Find("newSkill2"));
		Assert.Contains("ResourcesNotEnough", Harness.Type("tap RTStarUpPanel startTrainBtnTapped", "screen"));

		// One star-up spends all 20 of these, as the 0 after it shows.
		Data.addMaterial(10021, 20);
		Harness.Type("wait 3", "tap trainKnightPanel", "wait 1", "tap SDHeroesSelect/item0", "wait 1");
		// The preview is what the knight becomes: one star more.
		string preview = Harness.Text("RTStarUpPanel/hp2");
		Harness.Type("tap RTStarUpPanel startTrainBtnTapped");
		// The second hp column before the star-up must equal the first one after it: the preview
		// shows the next star's value.
		Assert.Equal(preview, Harness.Text("RTStarUpPanel/hp1"));
		Assert.Equal(1, Data.GetHeroOwnedByHashcode(hash).starNumUpgradeTimes);
		Assert.Equal(0, Data.getMaterialNum(10021));
		Assert.NotNull(Player.Find("newSkill3"));

		SaveAndRestart();
		Assert.Equal(1, Data.GetHeroOwnedByHashcode(hash).starNumUpgradeTimes);
	}
}
