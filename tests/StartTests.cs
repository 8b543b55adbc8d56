// The start: naming the kingdom, the start button, the opening story, the back key in Open.
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void NamingTheKingdomSavesItAndSkipsThePanelNextTime()
	{
		Harness.NewGame();
		Harness.Type("tap confirmNameBtn");
		Assert.Contains("kingdomNameHint", Harness.Screen());
		Assert.Equal("", SDDataManager.Instance.playerData.kingdomName);

		Harness.Type("tap randomNameBtn");
		Assert.NotEqual("", Player.Find("inputField").GetComponent<UnityEngine.UI.InputField>().text);
		Harness.Type("type inputField Camelot", "tap confirmNameBtn", "wait 2");
		string screen = Harness.Screen();
		Assert.DoesNotContain("kingdomNamePanel", screen);
		Assert.Contains("buttonStart", screen);

		Harness.Restart();
		Assert.Equal("Camelot", SDDataManager.Instance.playerData.kingdomName);
		Assert.DoesNotContain("kingdomNamePanel", Harness.Screen());
	}

	[Fact]
	public void StartPlaysTheStoryOnceThenGoesHome()
	{
		Harness.NewGame();
		Harness.Type("type inputField Camelot", "tap confirmNameBtn");
		Harness.Type("tap buttonStart");
		Assert.Equal("Open", SceneManager.GetActiveScene().name);

		Harness.Type("wait 2", "tap buttonStart", "wait 1");
		Assert.Equal("new", SceneManager.GetActiveScene().name);
		Assert.Contains("OPEN_STORY_1", Harness.Screen());
		Harness.Type("wait 12");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("openSceneAnimPlayed", 0));

		Harness.Restart();
		Harness.Type("wait 2", "tap buttonStart");
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BackKeyInOpenAsksToQuit()
	{
		Harness.NewGame();
		Harness.Type("wait 1", "key escape");
		Assert.Contains("ASK_QUIT_GAME", Harness.Screen());
		Harness.Type("tap CancelBtn");
		Assert.DoesNotContain("ASK_QUIT_GAME", Harness.Screen());
		Harness.Type("wait 1", "key escape", "tap ConfirmBtn");
		Assert.True(Application.isQuitting);
	}
}
