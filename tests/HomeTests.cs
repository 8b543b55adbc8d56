// The start button, the opening story once, then HomeScene's root for a new and a returning player,
// the back key there, and the new-player tutorial (hire, first fight, decorate, goals).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HomeTests
{
	// Runs the lines with the game's own log (Debug.Log, uncaught exceptions) captured; returns it.
	static string Logged(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { log.Write(Harness.Type(lines)); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	// A new player names the kingdom, starts and sees the story; the tutorial steps already done are set first.
	static string NewPlayerHome(params string[] tutsDone)
	{
		Harness.NewGame();
		foreach (string tut in tutsDone) PlayerPrefs.SetInt(tut, 1);
		return Logged("type inputField Arthur", "tap confirmNameBtn", "wait 2", "tap buttonStart", "wait 13");
	}

	// Reads the next dialog line away, then presses the tutorial popout's steps.
	static void Dialog(int steps)
	{
		Harness.Type("wait 1", "tap confirmButton", "wait 1");
		for (int i = 0; i < steps; i++) Harness.Type("tap SLPopoutIntro", "wait 1");
	}

	[Fact]
	public void StartPlaysTheStoryOnceThenHomeShowsTheCastle()
	{
		Harness.NewGame();
		// Before the preload ends the start button does nothing.
		string log = Logged("type inputField Arthur", "tap confirmNameBtn", "tap buttonStart");
		Assert.Equal("Open", SceneManager.GetActiveScene().name);
		log += Logged("wait 2", "tap buttonStart", "wait 1");
		Assert.Equal("new", SceneManager.GetActiveScene().name);
		Assert.Contains("OPEN_STORY_1", Harness.Screen());
		log += Logged("wait 12");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("openSceneAnimPlayed", 0));
		Assert.DoesNotContain("Exception", log);
		string screen = Harness.Screen();
		Assert.Contains("mainCastleLvText: Guild:LV." + SDDataManager.Instance.getMainCastleLevel(), screen);
		Assert.Contains("coinText: 1.0K", screen);

		Harness.Restart();
		log = Logged("wait 2", "tap buttonStart", "wait 2");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.DoesNotContain("Exception", log);
		Assert.Contains("mainCastleLvText: Guild:LV.1", Harness.Screen());
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenGoesToOpenButNotDuringTheTutorial()
	{
		NewPlayerHome();
		Harness.Type("wait 1", "key escape", "wait 1");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);

		// After the tutorial, the day's first visit opens the daily sign-up on top.
		NewPlayerHome("tut_hire", "tut_start_game", "tut_deco");
		Assert.Contains("RTSignUpPanel", Harness.Screen());
		Harness.Type("key escape", "wait 1");
		Assert.DoesNotContain("RTSignUpPanel", Harness.Screen());
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Harness.Type("key escape", "wait 1");
		Assert.Equal("Open", SceneManager.GetActiveScene().name);

		// In a fight started from the floor list (its help seen before), the first press asks to go home.
		PlayerPrefs.SetInt("Intro_Help", 1);
		SDDataManager.Instance.setHeroOwned(1, 1, 0, 1000, "Knight", 10);
		SDDataManager.Instance.SetHeroTeam(0, 1000);
		Harness.Type("wait 2", "tap buttonStart", "wait 2", "tap SDHomeScene GameStartBtnTapped", "wait 1", "tap Level1", "wait 6", "key escape", "wait 1");
		Assert.Contains("BACK_HOME_HINT", Harness.Screen());
	}

	[Fact]
	public void TutorialHiresAKnightThenItFightsFloor1()
	{
		NewPlayerHome();
		Assert.Contains("content: dialogs_hire_part1", Harness.Screen());
		Assert.DoesNotContain("storeBtn", Harness.Screen());
		Dialog(0);
		Assert.Contains("content: TUT_HIRE_1", Harness.Screen());
		Harness.Type("tap SLPopoutIntro", "wait 1", "tap SLPopoutIntro", "wait 1");
		Assert.Contains("RTHirePanel", Harness.Screen());
		Dialog(2);
		Assert.Equal(1, PlayerPrefs.GetInt("tut_hire", 0));
		Assert.Single(SDDataManager.Instance.GetHeroOwned());
		Dialog(2);
		Assert.DoesNotContain("RTLeague", Harness.Screen());
		Dialog(1);
		Assert.Equal(1, PlayerPrefs.GetInt("tut_start_game", 0));
		Assert.Contains("SDLevelSelect", Harness.Screen());
		Assert.Equal(SDDataManager.Instance.GetHeroOwned()[0].name, Harness.Text("seat0/nameText"));
		// The guide points at the floor list's tenth block, the lowest: floors 1-10.
		Harness.Type("tap SLPopoutIntro", "wait 1", "tap SLPopoutIntro", "wait 6");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		string screen = Harness.Screen();
		Assert.Contains("levelText: 1F", screen);
		Assert.Contains("HERO" + SDDataManager.Instance.GetHeroOwned()[0].hashCode, screen);
		Assert.Contains("ENEMY", screen);
	}

	[Fact]
	public void TutorialDecoratesThenSetsGoalsAndGivesBackTheHomeScreen()
	{
		NewPlayerHome("tut_hire", "tut_start_game");
		Assert.Contains("content: dialogs_deco_part1", Harness.Screen());
		Assert.False(RTAndroidBackController.Instance.enableBackBtn);
		Dialog(2);
		Assert.Contains("RTDecorationPanel", Harness.Screen());
		Dialog(3);
		Assert.Equal(1, SDDataManager.Instance.getDecoWallLv());
		Assert.Equal(1, PlayerPrefs.GetInt("tut_deco", 0));
		Dialog(0);
		Assert.Equal(5, SDDataManager.Instance.getTargets().Count);
		Assert.Contains("content: TUT_TARGET_1", Harness.Screen());
		Harness.Type("tap SLPopoutIntro", "wait 1", "tap SLPopoutIntro", "wait 1");
		Dialog(0);
		Assert.True(RTAndroidBackController.Instance.enableBackBtn);
		Assert.Contains("storeBtn", Harness.Screen());
	}
}
