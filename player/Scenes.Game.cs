// GameScene: the battle, its units, skills and panels.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildGame()
	{
	}
}
