// The start: does the Unity player's part. It registers the scenes and prefabs the game loads,
// loads the first scene (Open), runs frames and takes typed input, one command a line
// (see README: tap, type, click, key, wait, screen, quit).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The game's server addresses (the time server it asks for the date, the online-switch
		// server) are settings; the player points them at this machine, where nothing answers and
		// the game takes its own fallbacks (the local clock, the switches' defaults).
		if (Environment.GetEnvironmentVariable("GAME_TIME_SERVER") == null) Environment.SetEnvironmentVariable("GAME_TIME_SERVER", "http://127.0.0.1:9/");
		if (Environment.GetEnvironmentVariable("GAME_PARAM_SERVER") == null) Environment.SetEnvironmentVariable("GAME_PARAM_SERVER", "http://127.0.0.1:9/studio/api/cross");
		Player.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Player.Command(line, Console.Out)) break;
		}
		Player.Quit();
		return 0;
	}
}
