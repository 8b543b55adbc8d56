// Services: rewarded videos and ad tickets, interstitials, in-app purchases (billing unpaid unless a
// test pays), gems for coins, cloud save and autosave, push reminders, redeem codes (HomeScene).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
	static SDDataManager Data { get { return SDDataManager.Instance; } }
	static SDGameManager Game { get { return PersistentSingleton<SDGameManager>.Instance; } }

	// A new player at HomeScene, past the tutorial (which hides the home buttons).
	static void Home()
	{
		Harness.NewPlayerAtHome(() => { foreach (string tut in new[] { "tut_hire", "tut_start_game", "tut_deco" }) PlayerPrefs.SetInt(tut, 1); });
	}

	[Fact]
	public void WatchedVideosPayTheirRewardAndATicketReplacesTheVideo()
	{
		Home();
		// Baselines are taken after Home, so the later sums only measure what this test pays out.
		int gem = Data.GetGem(), coin = Data.GetCoin();
		Assert.Contains("YouGetRewards", Harness.Type("tap watchAdsBtn", "wait 1", "screen"));
		// The first video pays 2 gems.
		Assert.Equal(gem + 2, Data.GetGem());
		// The time of the watch is stored under this key, so it no longer equals the fallback; the
		// cooldown below is counted from it.
		Assert.NotEqual("19700101000000", PlayerPrefs.GetString("watchVideoFor5Gem", "19700101000000"));
		// Inside the 20-minute cooldown the button takes no press.
		Harness.Type("tap ConfirmBtn", "tap watchAdsBtn", "wait 1");
		// The gem count is unchanged, which proves the second press did nothing.
		Assert.Equal(gem + 2, Data.GetGem());
		Harness.Type("tap watchAdsBtn watchAdsFor500Coin", "wait 1", "tap ConfirmBtn");
		Assert.Equal(coin + 500, Data.GetCoin());
		// The count is 2 because the gem video and the coin video both completed.
		Assert.Equal(2, PlayerPrefs.GetInt("WatchAdsSuccessNum", 0));

		// With tickets the game offers one instead of the video: confirming spends it and pays.
		Harness.Type("tap watchAdsBtn getTennAdsTickets", "wait 3", "tap watchAdsBtn watchAdsFor500Coin");
		Harness.Type("tap ConfirmBtn", "wait 1", "tap ConfirmBtn");
		// The ticket grant followed by one ticket spent leaves 9.
		Assert.Equal(9, Data.getAdsTicketsNum());
		// The total is 500 from the coin video plus 500 from the ticket.
		Assert.Equal(coin + 1000, Data.GetCoin());

		// A video not watched to the end pays nothing.
		AndroidAdSdk.VideoWatched = false;
		try
		{
			// CancelBtn turns down the ticket offer, so the unfinished video is the only way left
			// to be paid.
			Harness.Type("tap watchAdsBtn watchAdsFor500Coin", "tap CancelBtn", "wait 1");
		}
		finally
		{
			AndroidAdSdk.VideoWatched = true;
		}
		Assert.Equal(coin + 1000, Data.GetCoin());
		// The count is still 9, so cancelling spent no ticket.
		Assert.Equal(9, Data.getAdsTicketsNum());
	}

	[Fact]
	public void InterstitialOnReturningHomeAfterTheExplanationOnlyOnItsBattleCounts()
	{
		Home();
		Harness.Type("tap settingBtn", "wait 1", "tap RTSettingPanel backHomeBtnTapped", "tap ConfirmBtn", "wait 1");
		Assert.Contains("ADS_EXPLAIN", Harness.Screen());
		Harness.Type("tap ConfirmBtn");
		// The explanation screen clears isShowInteAds after the first return home, when
		// battleTimes is 1.
		Assert.False(Game.isShowInteAds);
		Assert.Equal(1, Game.battleTimes);

		// battleTimes 1 is not an ad count: nothing is shown and the flag stays for later visits.
		Harness.Type("tap settingBtn", "wait 1", "tap RTSettingPanel backHomeBtnTapped", "tap ConfirmBtn", "wait 1");
		Assert.DoesNotContain("ADS_EXPLAIN", Harness.Screen());
		// On the second return the flag is set again but no explanation shows, and battleTimes
		// reaches 2.
		Assert.True(Game.isShowInteAds);
		Assert.Equal(2, Game.battleTimes);
	}

	[Fact]
	public void GemsArriveOnlyWhenBillingPays()
	{
		Home();
		int gem = Data.GetGem(), tickets = Data.getAdsTicketsNum();
		Harness.Type("tap inPurchaseStoreBtn", "wait 1", "tap buyGem50Btn", "wait 1");
		// Billing is unpaid by default, so tapping buyGem50Btn adds nothing.
		Assert.Equal(gem, Data.GetGem());

		// BillingPaid is static; the finally block sets it back to false so that later purchases
		// stay unpaid.
		AndroidDevice.BillingPaid = true;
		try
		{
			Harness.Type("tap buyGem300Btn", "wait 1");
		}
		finally
		{
			AndroidDevice.BillingPaid = false;
		}
		Assert.Equal(gem + 300, Data.GetGem());
		// The ticket label is "CURR_TICKET_NUM" followed by the count, and that count rises by the
		// same 300.
		Assert.Contains("CURR_TICKET_NUM" + (tickets + 300), Harness.Text("ticketContentText"));
		// VIP is the code's own grant on confirm, not a billing product.
		Harness.Type("tap ConfirmBtn", "tap VIPBtn", "tap ConfirmBtn", "wait 1");
		Assert.Equal(2f, Game.goldRate);
		Assert.NotNull(Player.Find("VIP_FLAG"));
		// The gems survive a restart, so the purchase was saved.
		Harness.Restart();
		Assert.Equal(gem + 300, Data.GetGem());
	}

	[Fact]
	public void GemsExchangeForCoinsWhenEnough()
	{
		Home();
		// ChangeGem takes a delta, so adding 100 minus the current count leaves exactly 100 (for
		// example, 37 + 63).
		Data.ChangeGem(100 - Data.GetGem());
		int coin = Data.GetCoin();
		Harness.Type("tap inPurchaseStoreBtn", "wait 1");
		// The label shows 600000 coins as "X600.0K", which is what exchange100Btn pays.
		Assert.Equal("X600.0K", Harness.Text("gem100ChangeCoinNum"));
		Harness.Type("tap exchange100Btn");
		Assert.Equal(0, Data.GetGem());
		Assert.Equal(coin + 600000, Data.GetCoin());
		Harness.Type("tap ConfirmBtn");
		// After the exchange there are 0 gems, so the 10-gem exchange is refused and coins stay
		// the same.
		Assert.Contains("DiamondNotEnough", Harness.Type("tap exchange10Btn", "screen"));
		Assert.Equal(coin + 600000, Data.GetCoin());
	}

	[Fact]
	public void CloudSaveUploadsAndRestoresIntoAFreshSave()
	{
		Home();
		Data.ChangeCoin(4321);
		int coin = Data.GetCoin();
		Harness.Type("tap settingBtn", "wait 1", "tap accountSettingBtn");
		Assert.Contains("UPLOAD_DATA_SUCCESS_HINT", Harness.Type("tap uploadBtn", "tap ConfirmBtn", "screen"));
		// The upload is written to leancloud.txt in DataDir, and the test keeps its contents as
		// the cloud account.
		string cloud = File.ReadAllText(Path.Combine(Harness.DataDir, "leancloud.txt"));

		// Another phone: a new player, the same cloud account.
		Home();
		// Writing the saved contents back after the fresh Home stands for the same account on
		// another device.
		File.WriteAllText(Path.Combine(Harness.DataDir, "leancloud.txt"), cloud);
		// The fresh save must differ, or the restore would prove nothing.
		Assert.NotEqual(coin, Data.GetCoin());
		Harness.Type("tap settingBtn", "wait 1", "tap accountSettingBtn");
		Assert.Contains("DOWNLOAD_DATA_SUCCESS_HINT", Harness.Type("tap downloadBtn", "tap ConfirmBtn", "screen"));
		Harness.Type("tap ConfirmBtn");
		// Confirming the download quits the app; the restored data appears only after Restart.
		Assert.True(Application.isQuitting);
		Harness.Restart();
		Assert.Equal(coin, Data.GetCoin());
	}

	[Fact]
	public void SignedOutPlayerCannotDownload()
	{
		Home();
		// Confirming on accountBtn signs the player out, which loginBtn then shows.
		Harness.Type("tap settingBtn", "wait 1", "tap accountSettingBtn", "tap accountBtn", "tap ConfirmBtn");
		Assert.NotNull(Player.Find("loginBtn"));
		Assert.Contains("NOT_LOGIN", Harness.Type("tap downloadBtn", "screen"));
	}

	[Fact]
	public void AutosaveKeepsTheDataEveryMinute()
	{
		Home();
		Data.ChangeCoin(777);
		int coin = Data.GetCoin();
		// 61 seconds is just past one autosave interval.
		Harness.Type("wait 61");
		// The game stops without quitting (no save on leaving) and starts again.
		Engine.Reset();
		Player.Start();
		Assert.Equal(coin, Data.GetCoin());
	}

	[Fact]
	public void PushRemindersFollowTheSwitch()
	{
		Home();
		Harness.Type("tap settingBtn", "wait 1");
		Assert.Equal("ON", Harness.Text("RTAndroidPush/stateText"));
		// Pausing the app is when reminders get scheduled; with the switch OFF, the PushNoti10
		// flag stays 0.
		Harness.Type("tap pushBtn", "tap RTPushManager OnApplicationPause true");
		Assert.Equal("OFF", Harness.Text("RTAndroidPush/stateText"));
		Assert.Equal(0, PlayerPrefs.GetInt("PushNoti10", 0));

		// With the switch back ON, two pauses leave both PushNoti10 and PushNoti20 set to 1.
		Harness.Type("tap pushBtn", "tap RTPushManager OnApplicationPause true", "tap RTPushManager OnApplicationPause true");
		Assert.Equal(1, PlayerPrefs.GetInt("PushNoti10", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("PushNoti20", 0));
	}

	[Fact]
	public void RedeemACodeOnce()
	{
		// The code list is set before Home starts the game.
		Environment.SetEnvironmentVariable("GAME_REDEEM_CODES", "KNIGHTS100");
		Home();
		int gem = Data.GetGem();
		Harness.Type("tap settingBtn", "wait 1", "tap redeemBtn", "wait 1", "type redeemInput WRONG", "tap confirmRedeemBtn", "wait 1");
		Assert.Equal("兑换失败", Harness.Text("redeemText"));
		Harness.Type("type redeemInput KNIGHTS100", "tap confirmRedeemBtn", "wait 1");
		Assert.Equal("兑换成功", Harness.Text("redeemText"));
		Assert.Equal(gem + 100, Data.GetGem());
		// Entering the same code a second time gives the already-redeemed message and no second
		// payment.
		Harness.Type("tap ConfirmBtn", "tap confirmRedeemBtn", "wait 1");
		Assert.Equal("该兑换码已经兑换过", Harness.Text("redeemText"));
		// After Restart, the gems and the used state of the code both come back from the save.
		Harness.Restart();
		Assert.Equal(gem + 100, Data.GetGem());
		Harness.Type("wait 2", "tap buttonStart", "wait 3", "tap settingBtn", "wait 1", "tap redeemBtn", "wait 1", "type redeemInput KNIGHTS100", "tap confirmRedeemBtn", "wait 1");
		Assert.Equal("该兑换码已经兑换过", Harness.Text("redeemText"));
	}
}
