// The battle: the floor select, a fight to the end of the run (manual and auto), potions, the free
// coin, the boss chest, revive, and the results with double coins, home and replay.
using System.Linq;
using System.Text.RegularExpressions;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
	// A new player at home, with these knights in the team (the game's own calls; exp 50000 is level 60).
	static SDDataManager Home(int exp, params int[] heroIds)
	{
		Harness.NewPlayerAtHome();
		SDDataManager dm = SDDataManager.Instance;
		for (int i = 0; i < heroIds.Length; i++)
		{
			dm.setHeroOwned(heroIds[i], 1, exp, 1000 + i, "Knight" + i, 10);
			dm.SetHeroTeam(i, 1000 + i);
		}
		return dm;
	}

	// Picks the floor block in the level select and waits for the first enemies.
	static SDBattleManager Fight(int startLevel)
	{
		Harness.Type("tap SDHomeScene GameStartBtnTapped", "wait 1", "tap Level" + startLevel, "wait 6");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		return Object.FindObjectOfType<SDBattleManager>();
	}

	// Waits for the first knight's turn and answers that knight.
	static SDBattleUnit HeroOnItsTurn(SDBattleManager bm)
	{
		for (int n = 0; n < 20 && !bm.isWaitingPlayerAction; n++) Harness.Type("wait 0.5");
		return bm.allHeroUnits[0];
	}

	// Manual play: on each knight's turn, its default skill on the first enemy left (a click on it).
	static void PlayUntilFinished(SDBattleManager bm)
	{
		for (int n = 0; n < 2000 && !SDGameManager.Instance.isGameFinished; n++)
		{
			if (bm.isWaitingPlayerAction && !SDGameManager.Instance.isGamePaused && bm.remainingEnermyUnits.Count > 0)
			{
				Harness.Type("click " + bm.remainingEnermyUnits[0].name);
			}
			Harness.Type("wait 0.5");
		}
		Assert.True(SDGameManager.Instance.isGameFinished);
	}

	static int Coins(string layer)
	{
		return int.Parse(Player.Find(layer + "/coinText").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void FloorSelectRefusesLockedFloorsAndAnEmptyTeam()
	{
		Home(0);
		// After a rebirth the run reaches floor 200: 20 blocks, highest first.
		SDDataManager.Instance.SetDimension(1);
		Harness.Type("tap SDHomeScene GameStartBtnTapped", "wait 1");
		string screen = Harness.Screen();
		string[] blocks = Regex.Matches(screen, @"Level\d+").Select(m => m.Value).ToArray();
		Assert.Equal(Enumerable.Range(0, 20).Select(i => "Level" + (191 - 10 * i)), blocks);
		Assert.Contains("11-20F", screen);

		Assert.Contains("PassLevelFirst", Harness.Type("tap Level11", "screen"));
		Assert.Contains("Select1Knight", Harness.Type("tap Level1", "screen"));
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);

		SDDataManager.Instance.setHeroOwned(1, 1, 0, 1000, "Knight", 10);
		SDDataManager.Instance.SetHeroTeam(0, 1000);
		Harness.Type("tap Level1", "wait 6");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, SDGameManager.Instance.currentLevel);
		Assert.Contains("HERO1000", Harness.Screen());
		Harness.Type("tap settingBtn", "wait 1", "tap backHomeBtn", "tap ConfirmBtn", "wait 3");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ManualFightClimbsFloorsUntilTheKnightFallsThenResultsDoubleCoinsReplayAndGoHome()
	{
		// The game picks each floor's enemies on a clock seed, so the run's length varies: a knight of
		// some experience always clears floor 1 and falls a few floors later.
		SDDataManager dm = Home(200, 1);
		SDBattleManager bm = Fight(1);
		PlayUntilFinished(bm);

		// A new player (tutorial not done) gets no revive offer: the results show what the run won.
		Assert.True(dm.GetMaxPassLevel() >= 1);
		Assert.True(bm.remainingHeroUnits.Count == 0);
		Harness.Type("wait 2");
		int won = Coins("gameFailLayer");
		Assert.True(won > 0);
		Assert.Equal(1000 + won, dm.GetCoin());
		Assert.Contains("1-" + SDGameManager.Instance.currentLevel + "F", Harness.Screen());

		Harness.Type("tap gameFailLayer/doubleCoinBtn", "wait 1");
		Assert.Equal(2 * won, Coins("gameFailLayer"));
		Assert.Equal(1000 + 2 * won, dm.GetCoin());
		int materials = dm.playerData.materials.Sum(m => m.num);

		// A replay's results count only the replayed run: its coins, doubled alone, and its drops.
		int coins = dm.GetCoin();
		Harness.Type("tap gameFailLayer/replayBtn", "wait 6");
		PlayUntilFinished(Object.FindObjectOfType<SDBattleManager>());
		Harness.Type("wait 2");
		won = Coins("gameFailLayer");
		Assert.Equal(coins + won, dm.GetCoin());
		Assert.Equal(dm.playerData.materials.Sum(m => m.num) - materials, SDGameManager.Instance.dropMaterials.Sum());
		Harness.Type("tap gameFailLayer/doubleCoinBtn", "wait 1");
		coins += 2 * won;
		Assert.Equal(coins, dm.GetCoin());
		materials = dm.playerData.materials.Sum(m => m.num);

		// Past the tutorial, the ads explanation seen on an earlier visit: home shows the interstitial at once.
		PlayerPrefs.SetInt("tut_deco", 1);
		PlayerPrefs.SetInt("FirstTimeShowAdsExplain", 1);
		Harness.Type("wait 61", "tap gameFailLayer/homeBtn", "wait 3");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.False(SDGameManager.Instance.isShowInteAds);

		Harness.Restart();
		Assert.Equal(coins, SDDataManager.Instance.GetCoin());
		Assert.Equal(materials, SDDataManager.Instance.playerData.materials.Sum(m => m.num));
	}

	[Fact]
	public void AKnightThatFallsToItsOwnSkillWhileKillingTheLastEnemyLosesTheRun()
	{
		Home(0, 620001);	// a two-star vagrant: its Duel costs it a tenth of its max HP
		SDBattleManager bm = Fight(1);
		SDBattleUnit hero = HeroOnItsTurn(bm), enemy = bm.remainingEnermyUnits[0];
		hero._hpController.getDamaged(hero._hpController.CurrentHp - 1, false);
		enemy._hpController.getDamaged(enemy._hpController.CurrentHp - 1, false);
		Random.InitState(1);	// neither dodges
		Harness.Type("tap Duel(Clone)", "click " + enemy.name, "wait 5");
		Assert.True(enemy.isDead && hero.isDead);
		Assert.True(SDGameManager.Instance.isGameFinished);
		Assert.Equal(1, SDGameManager.Instance.currentLevel);
		Assert.NotNull(Player.Find("gameFailLayer"));
	}

	[Fact]
	public void AutoBattleWinsTheRunAtFloor100AndReplayStartsAgain()
	{
		SDDataManager dm = Home(50000, 80001, 280001, 380001);
		dm.SetMaxPassLevel(91);
		SDBattleManager bm = Fight(91);
		Harness.Type("tap autoBattleBtn");
		Assert.Contains("autoBattleText: AUTO", Harness.Screen());
		for (int n = 0; n < 400 && !SDGameManager.Instance.isGameFinished; n++)
		{
			// The boss chest of floor 90 opens by itself on auto; later ones are tapped away.
			Harness.Type("wait 1");
		}
		Assert.True(SDGameManager.Instance.isGameFinished);
		Assert.Equal(100, SDGameManager.Instance.currentLevel);
		Assert.Equal(101, dm.GetMaxPassLevel());
		Harness.Type("wait 1");
		Assert.Contains("91-100F", Harness.Screen());
		Assert.True(Coins("gameSuccessLayer") > 0);

		Harness.Type("tap gameSuccessLayer/replayBtn", "wait 6");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.Equal(91, SDGameManager.Instance.currentLevel);
		Assert.False(SDGameManager.Instance.isGameFinished);
	}

	[Fact]
	public void APotionHealsTheKnightChosenByAClick()
	{
		SDDataManager dm = Home(0, 1);
		dm.addPotion(10071, true, 2);
		SDBattleUnit hero = HeroOnItsTurn(Fight(1));
		hero._hpController.getDamaged(10, false);
		int hp = hero._hpController.CurrentHp;

		Harness.Type("tap potionBtn", "wait 1");
		Assert.True(SDGameManager.Instance.isGamePaused);
		Harness.Type("tap BagItem0", "tap useBtn", "wait 1");
		Assert.Equal(1, dm.playerData.potions.First(p => p.id == 10071).num);
		Harness.Type("click HERO1000", "wait 2");
		Assert.Equal(System.Math.Min(hero._hpController.MaxHp, hp + 50), hero._hpController.CurrentHp);
		Assert.False(SDGameManager.Instance.isUsingPotion);
	}

	[Fact]
	public void AnMpRegenPotionAddsItsOwnAmountEachTurn()
	{
		Home(0, 1).addPotion(10075, true, 1);
		SDBattleUnit hero = HeroOnItsTurn(Fight(1));
		hero.setUnitHpRegen(7);

		Harness.Type("tap potionBtn", "wait 1", "tap BagItem0", "tap useBtn", "wait 1", "click HERO1000", "wait 3");
		hero._mpController.initMp(100);
		hero._mpController.consumeMp(100);
		hero.checkMpRegenStates();
		Assert.Equal(20, hero._mpController.CurrentMp);
	}

	[Fact]
	public void TheFreeCoinComesAfterTwoMinutesAndPaysOnATap()
	{
		SDDataManager dm = Home(0, 1);
		SDBattleManager bm = Fight(1);
		Assert.Null(Player.Find("freeCoin"));
		Harness.Type("wait 120");
		Assert.NotNull(Player.Find("freeCoin"));

		int coins = dm.GetCoin();
		int pay = bm.remainingEnermyUnits[0].getUnitGoldRate();
		Random.InitState(1);	// the 70 % branch: the coin flies to the purse
		Harness.Type("tap freeCoin", "wait 2");
		Assert.Null(Player.Find("freeCoin"));
		Assert.Equal(coins + pay, dm.GetCoin());
		Assert.Equal(1, SDGameManager.Instance.freeCoinGetTimes);
	}

	[Fact]
	public void TheBossChestOfFloor10GivesItsRewardThenTheNextFloorStarts()
	{
		SDDataManager dm = Home(50000, 80001, 280001);
		SDBattleManager bm = Fight(1);
		for (int n = 0; n < 600 && Player.Find("SDBonus") == null; n++)
		{
			if (bm.isWaitingPlayerAction && bm.remainingEnermyUnits.Count > 0) Harness.Type("click " + bm.remainingEnermyUnits[0].name);
			Harness.Type("wait 0.5");
		}
		Assert.NotNull(Player.Find("SDBonus"));
		Assert.True(SDGameManager.Instance.isGamePaused);

		SDBonus bonus = Object.FindObjectOfType<SDBonus>();
		int coins = dm.GetCoin();
		int items = dm.playerData.potions.Count + dm.playerData.armors.Count + dm.playerData.handhelds.Count + dm.playerData.stones.Count;
		Harness.Type("tap bonus1", "wait 2");
		if (bonus.bonus1Type == SDConstants.BonusType.Gold) Assert.Equal(coins + bonus.bonus1Id, dm.GetCoin());
		else Assert.Equal(items + 1, dm.playerData.potions.Count + dm.playerData.armors.Count + dm.playerData.handhelds.Count + dm.playerData.stones.Count);

		// The chest layer closes by itself and the next floor starts.
		Assert.Null(Player.Find("SDBonus"));
		Harness.Type("wait 5");
		Assert.Equal(11, SDGameManager.Instance.currentLevel);
		Assert.Equal(11, dm.GetMaxPassLevel());
	}

	[Fact]
	public void AfterTheTutorialTheFallenKnightsReviveByAVideoOncePerOffer()
	{
		SDDataManager dm = Home(0, 1);
		PlayerPrefs.SetInt("tut_start_game", 1);
		dm.SetMaxPassLevel(11);
		SDBattleManager bm = Fight(11);
		PlayUntilFinished(bm);
		Harness.Type("wait 1");
		Assert.Contains("RTGameRevive", Harness.Screen());

		Harness.Type("tap reviveBtn", "wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("reviveTimes", 0));
		Assert.False(SDGameManager.Instance.isGameFinished);
		Assert.Single(bm.remainingHeroUnits);
		Assert.Equal(bm.remainingHeroUnits[0]._hpController.MaxHp, bm.remainingHeroUnits[0]._hpController.CurrentHp);

		// A second fall on the same floor offers no revive: the results come at once.
		PlayUntilFinished(bm);
		Harness.Type("wait 1");
		Assert.Null(Player.Find("RTGameRevive"));
		Assert.NotNull(Player.Find("gameFailLayer"));
	}
}
