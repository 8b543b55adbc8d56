// Progress: goals, achievements, the 7-day sign-in, rebirth, the relic store, the relic upgrade and
// the settings (HomeScene).
using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts a new player at HomeScene through Home; several of them then save with wait 61
/// before Restart, and the checks after it read the reloaded data.
/// </summary>
public class ProgressTests
{
	static SDDataManager Data { get { return SDDataManager.Instance; } }

	// A new player at HomeScene; before the start, the given setup runs on the saved data.
	static void Home(Action setup = null)
	{
		// The setup runs after the kingdom is named and before the start button, so its changes
		// are in place when HomeScene loads.
		Harness.NewPlayerAtHome(setup);
	}

	[Fact]
	public void AGoalIsClaimedOnlyOnceReached()
	{
		Home();
		// The goal "clear level 5", as the tutorial hands it out.
		Data.addToTargetList(11002, "passLv", 0, "items", 4);
		string screen = Harness.Type("tap SLPlayerInfoController targetBtnTapped", "screen");
		Assert.Contains("Clear level 5.", screen);
		// The goal reads 0/5 until SetMaxPassLevel(5) reaches it.
		Assert.Contains("Completeness0/5", screen);
		// Tapping an unreached goal's state button is refused with QUEST_CANNOT_CANCEL, and the
		// goal stays.
		Assert.Contains("QUEST_CANNOT_CANCEL", Harness.Type("tap targetStateBtn", "screen"));
		Assert.Single(Data.getTargets());

		Data.SetMaxPassLevel(5);
		int coins = Data.GetCoin();
		Assert.Contains("GotRewards", Harness.Type("tap SLPlayerInfoController targetBtnTapped", "screen"));
		Harness.Type("tap targetStateBtn", "tap ConfirmBtn", "wait 1");
		// The reward is 500 coins and 5 gems; the claimed goal leaves the list and counts once
		// toward finishTarget.
		Assert.Equal(coins + 500, Data.GetCoin());
		Assert.Equal(5, Data.GetGem());
		Assert.Empty(Data.getTargets());
		Assert.Equal(1, Data.getAchievementDataByType("finishTarget"));

		Harness.Type("wait 61");
		Harness.Restart();
		Assert.Empty(Data.getTargets());
		Assert.Equal(5, Data.GetGem());
	}

	[Fact]
	public void AFinishedAchievementIsClaimed()
	{
		Home();
		Data.ChangeCoin(10000);
		int coins = Data.GetCoin();
		Harness.Type("tap SLPlayerInfoController achieveBtnTapped", "wait 1");
		// Finished rows come first.
		Assert.Equal(37, Player.Find("RTSingleAchieve(Clone)").GetComponent<RTSingleAchieve>().id);
		// The first row is achievement 37, whose claim gives 1000 coins and 10 gems.
		Harness.Type("tap achieveReceiveBtn");
		Assert.Equal(coins + 1000, Data.GetCoin());
		Assert.Equal(10, Data.GetGem());
		Assert.Contains("YouGetRewards", Harness.Screen());

		Harness.Type("wait 61");

		Harness.Restart();
		// Only achievement 37 is marked as received; achievement 1 stays unclaimed.
		Assert.True(Data.getAchievements().Find(a => a.id == 37).isRewardReceived);
		Assert.False(Data.getAchievements().Find(a => a.id == 1).isRewardReceived);
	}

	[Fact]
	public void SignInGivesOneRewardADayAndAKnightOnTheSeventh()
	{
		Home();
		int coins = Data.GetCoin();
		// A later day's cell gives nothing before its day.
		Harness.Type("tap SDHomeScene signUpBtnTappped", "wait 1", "tap day3 getReawrd", "wait 1");
		Assert.Equal(coins, Data.GetCoin());
		// Day 1 gives 1000 coins; a second tap on the same day gives DAILY_SIGNUP_DONE and nothing
		// more.
		Harness.Type("tap getRewardBtn", "wait 1");
		Assert.Equal(coins + 1000, Data.GetCoin());
		Assert.Contains("DAILY_SIGNUP_DONE", Harness.Type("tap getRewardBtn", "screen"));
		Assert.Equal(coins + 1000, Data.GetCoin());
		Assert.Equal(1, PlayerPrefs.GetInt("signUpTimes", 0));

		// A day later the second cell's gems are today's reward.
		PlayerPrefs.SetString("firstDaySignUpTime", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		Harness.Type("tap RTSignUpPanel closeBtnTapped", "wait 1", "tap SDHomeScene signUpBtnTappped", "wait 1", "tap getRewardBtn");
		// Day 2 gives 20 gems, and the count goes to 2.
		Assert.Equal(20, Data.GetGem());
		Assert.Equal(2, PlayerPrefs.GetInt("signUpTimes", 0));

		// The seventh day gives a knight and ends the sign-in.
		PlayerPrefs.SetString("firstDaySignUpTime", DateTime.Now.AddDays(-6).ToString("yyyyMMdd"));
		// With the first day six days back and 6 claims made, today is the seventh.
		PlayerPrefs.SetInt("signUpTimes", 6);
		int knights = Data.getCurrentHireNum();
		Harness.Type("tap RTSignUpPanel closeBtnTapped", "wait 1", "tap SDHomeScene signUpBtnTappped", "wait 1", "tap getRewardBtn", "wait 3");
		Assert.Equal(knights + 1, Data.getCurrentHireNum());
		Assert.Equal(1, PlayerPrefs.GetInt("SignUpDone", 0));
		Assert.Contains("DAILY_SIGNUP_DONE", Harness.Type("tap getRewardBtn", "screen"));

		// There is no 61-second wait here: the gems and the knight are expected to be kept without
		// the once-a-minute save.
		Harness.Restart();
		Assert.Equal(20, Data.GetGem());
		Assert.Equal(knights + 1, Data.getCurrentHireNum());
	}

	[Fact]
	public void RebirthTurnsProgressIntoElfStonesAndStartsTheNextDimension()
	{
		Home();
		Assert.Contains(string.Format(SDGameManager.T("PassLevelMsg"), 100), Harness.Type("tap SDReactiveDoor doorBtnTapped", "screen"));
		Assert.Null(Player.Find("RTRelicSelect"));

		// Level 120: 30 stones for the level, times 3 for the levels past 100.
		Data.SetMaxPassLevel(120);
		// initReactiveDoor runs again after the level change, before the door is tapped.
		Harness.Type("tap SDReactiveDoor initReactiveDoor", "tap SDReactiveDoor doorBtnTapped", "wait 1");
		Assert.Contains("ElfStoneAvailable:90", Harness.Screen());
		// Confirming sends the player to the "new" scene with 90 stones, dimension 1 and the max
		// level back at 1.
		Harness.Type("tap RTRelicSelect confirmReactiveBtnTapped", "wait 5");
		Assert.Equal("new", SceneManager.GetActiveScene().name);
		Assert.Equal(90, Data.getElfStoneNum());
		Assert.Equal(1, Data.GetDimension());
		Assert.Equal(1, Data.GetMaxPassLevel());

		// Thirteen seconds bring the story to HomeScene, as for a new player, and 61 more let the
		// save run.
		Harness.Type("wait 13", "wait 61");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		// The settings show dimension 1 as 1 Generation.
		Assert.Contains("kingdomNamePart2: 1 Generation", Harness.Type("tap SLPlayerInfoController settingBtnTapped", "screen"));
		Harness.Restart();
		Assert.Equal(90, Data.getElfStoneNum());
		Assert.Equal(1, Data.GetDimension());
	}

	[Fact]
	public void TheRelicStoreSellsRelicsForElfStones()
	{
		Home(() => { Data.SetDimension(1); Data.changeElfStoneNum(100); });
		Harness.Type("tap RTRebornInfo rebornInfoBtntapped", "wait 1");
		Assert.Contains("ElfStoneAvailable:0", Harness.Screen());
		Harness.Type("tap RTElfInfoPanel closeBtnTapped", "tap RTRebornInfo rebornStorebtnTapped", "wait 1");
		Harness.Type("tap elfStoneItem1", "wait 1", "tap RTElfItemDetail buyBtnTapped", "wait 1");
		// Item 1 costs 50 of the 100 stones and raises getHpPerc to 10.
		Assert.Equal(50, Data.getElfStoneNum());
		Assert.Equal(10, Data.getHpPerc());
		Assert.Contains("Sold", Harness.Type("screen"));

		// The third-level relics cost 200.
		Harness.Type("tap elfStoneItem15", "wait 1");
		Assert.Contains("ElfStoneNotEnough", Harness.Type("tap RTElfItemDetail buyBtnTapped", "screen"));
		// The refused purchase leaves the 50 stones untouched.
		Assert.Equal(50, Data.getElfStoneNum());

		Harness.Type("wait 61");
		Harness.Restart();
		// After the restart, the bought relic is expected at index 0 of getRelics.
		Assert.True(Data.getRelics()[0].isOwned);
		Assert.Equal(50, Data.getElfStoneNum());
	}

	[Fact]
	public void ARelicIsUpgradedWithElfStones()
	{
		Home(() => Data.changeElfStoneNum(100));
		Harness.Type("tap SDHomeScene RelicBtnTapped", "wait 1", "tap relic1", "tap SDRelicUpgrade/upgradeBtn");
		// Level 1 of relic 1 costs 50 stones and gives getHpPerc 1.
		Assert.Equal(50, Data.getElfStoneNum());
		Assert.Equal(1, Data.getHpPerc());
		Assert.Contains("LV.1/10", Harness.Screen());
		// The next level costs twice the price.
		Assert.Contains("ElfStoneNotEnough", Harness.Type("tap SDRelicUpgrade/upgradeBtn", "screen"));
		Assert.Equal(50, Data.getElfStoneNum());

		// There is no save wait here: the level is read straight from the PlayerPrefs key
		// relicLv1.
		Harness.Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("relicLv1", 0));
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundAndShowThePlayer()
	{
		Home();
		// Level 7 appears as the third line of the player info.
		Data.SetMaxPassLevel(7);
		string screen = Harness.Type("tap SLPlayerInfoController settingBtnTapped", "wait 1", "screen");
		Assert.Contains("kingdomNamePart1: Arthur", screen);
		Assert.DoesNotContain("backHomeBtn", screen);
		Harness.Type("tap musicBtn", "tap soundBtn");
		Assert.False(Data.settingData.isMusicOn);
		Assert.False(Data.settingData.isSoundEffectOn);
		// Turning music off sets the audio source's volume to 0, and it stays 0 after the restart.
		Assert.Equal(0, SDGameManager.Instance.audioManager.audioSource.volume);
		Assert.Contains("kingdomNameInfo1: Arthur", Harness.Type("tap playerInfoBtn", "wait 1", "screen"));
		// The lines are minutes played, fights and max level: "0MINUTE\n0\n7\n" now, and
		// "1MINUTE\n1\n7\n" after one fight and 61 seconds.
		Assert.Equal("0MINUTE\n0\n7\n", Harness.Text("playerInfoText2"));
		Assert.Contains("introCloseBtn", Harness.Type("tap hidePlayerInfoBtn", "tap introBtn", "wait 1", "screen"));

		// One fight and a minute of play count in the player info, and are kept across a restart.
		Data.setHeroOwned(1, 1, 0, 1000, "Knight", 10);
		// Hero 1000 is put in team slot 0 so that Level1 can start a fight.
		Data.SetHeroTeam(0, 1000);
		Harness.Type("tap introCloseBtn", "tap SDHomeScene GameStartBtnTapped", "wait 1", "tap Level1", "wait 61");
		Harness.Restart();
		Assert.False(Data.settingData.isMusicOn);
		Assert.Equal(0, SDGameManager.Instance.audioManager.audioSource.volume);
		// After a restart the game is back at the open scene, so it is started as for a returning
		// player.
		Harness.Type("wait 2", "tap buttonStart", "wait 2", "tap SLPlayerInfoController settingBtnTapped", "wait 1", "tap playerInfoBtn", "wait 1");
		Assert.Equal("1MINUTE\n1\n7\n", Harness.Text("playerInfoText2"));
	}

	[Fact]
	public void ClearingTheDataStartsANewPlayer()
	{
		Home();
		Harness.Type("tap SDHomeScene clearDataBtnTapped");
		Harness.Restart();
		// After the clear and the restart, the kingdom has no name and its name panel is shown.
		Assert.Equal("", Data.playerData.kingdomName);
		Assert.Contains("kingdomNamePanel", Harness.Screen());
	}
}
