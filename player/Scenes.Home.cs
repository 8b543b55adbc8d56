// HomeScene: the guild, its panels and the prefabs they instantiate.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildHome()
	{
	}
}
