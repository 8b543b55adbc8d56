// Starts the game through the player, as `dotnet run --project player` does, on a data folder of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	static Harness()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_TIME_SERVER", "http://127.0.0.1:9/");
		Environment.SetEnvironmentVariable("GAME_PARAM_SERVER", "http://127.0.0.1:9/studio/api/cross");
	}

	// A new player: no saved data, the game started at its first scene.
	public static void NewGame()
	{
		if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
		Directory.CreateDirectory(DataDir);
		Engine.Reset();
		UnityEngine.Random.InitState(0);	// each test's rolls are the same on every run
		Player.Start();
	}

	// The player quit and started again on the same saved data.
	public static void Restart()
	{
		Player.Quit();
		Engine.Reset();
		Player.Start();
	}

	// A new player who names the kingdom and starts (setup runs before the start button), then
	// watches the opening story and arrives at HomeScene.
	public static void NewPlayerAtHome(Action setup = null)
	{
		NewGame();
		Type("type inputField Arthur", "tap confirmNameBtn", "wait 2");
		if (setup != null) setup();
		Type("tap buttonStart", "wait 13");
	}

	// The text of the active object at that path.
	public static string Text(string path)
	{
		return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	// Types the lines at the player and returns what it printed.
	public static string Type(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Player.Command(line, output);
		return output.ToString();
	}

	public static string Screen()
	{
		return Type("screen");
	}
}
