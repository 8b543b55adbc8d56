// The start: naming the kingdom and the back key in Open (the start button and the story: HomeTests).
using GameDataEditor;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NamingTheKingdomSavesItAndSkipsThePanelNextTime()
	{
		Harness.NewGame();
		// An empty name is rejected with a hint, and nothing is stored.
		Harness.Type("tap confirmNameBtn");
		Assert.Contains("kingdomNameHint", Harness.Screen());
		Assert.Equal("", SDDataManager.Instance.playerData.kingdomName);

		// randomNameBtn fills the input field.
		Harness.Type("tap randomNameBtn");
		Assert.NotEqual("", Player.Find("inputField").GetComponent<UnityEngine.UI.InputField>().text);
		Harness.Type("type inputField Camelot", "tap confirmNameBtn", "wait 2");
		string screen = Harness.Screen();
		// Once a name is accepted, the panel closes and the start button shows.
		Assert.DoesNotContain("kingdomNamePanel", screen);
		Assert.Contains("buttonStart", screen);

		// Restart loads the saved name, so the naming panel is not shown again.
		Harness.Restart();
		Assert.Equal("Camelot", SDDataManager.Instance.playerData.kingdomName);
		Assert.DoesNotContain("kingdomNamePanel", Harness.Screen());
	}

	[Fact]
	public void BackKeyInOpenAsksToQuit()
	{
		Harness.NewGame();
		Harness.Type("wait 1", "key escape");
		Assert.Contains("ASK_QUIT_GAME", Harness.Screen());
		Harness.Type("tap CancelBtn");
		Assert.DoesNotContain("ASK_QUIT_GAME", Harness.Screen());
		// Confirming the quit prompt, rather than cancelling it, makes the application quit.
		Harness.Type("wait 1", "key escape", "tap ConfirmBtn");
		Assert.True(Application.isQuitting);
	}
}
