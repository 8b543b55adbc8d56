// The game's tables: the start's preload reads every one, and the rows the jobs look up are there.
using System.Linq;
using System.Reflection;
using Xunit;

public class DataTests
{
	[Fact]
	public void ThePreloadReadsEveryTableAndTheJobsFindTheirRows()
	{
		Harness.NewGame();
		Harness.Type("wait 2");
		SDDataManager data = SDDataManager.Instance;
		// The last table the preload coroutine reads; it is only set when no table before it threw.
		object last = typeof(SDDataManager).GetField("dataListResult28", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
		Assert.NotNull(last);

		Assert.Equal(150, data.ReadFromCSV("armor").Count);
		Assert.Contains(data.ReadFromCSV("handheld"), row => row["id"] == "9999");
		Assert.NotEmpty(data.ReadFromCSV("forgeMaterial"));
		Assert.NotEmpty(data.ReadFromCSV("enemy"));
		Assert.All(data.ReadFromCSV("enemy"), row => Assert.Contains(data.ReadAnimFromCSV("enemyAnim"), anim => anim["id"] == row["id"]));
		Assert.Equal(data.ReadFromCSV("achievement").Count, data.getAchievements().Count);
		Assert.Contains(data.ReadFromCSV("target"), row => row["id"] == SDConstants.firstTargetId.ToString());
	}
}
