// HomeScene: the guild, its panels and the prefabs they instantiate. Each part of the scene is
// built by its own method (Scenes.Home.*.cs) under the one Canvas; references between panels are
// wired by type (Builder.Wire) when the scene is activated.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void HomeBattle(Transform canvas);
	static partial void HomeKnights(Transform canvas);
	static partial void HomeGuild(Transform canvas);
	static partial void HomeProgress(Transform canvas);
	static partial void HomeServices(Transform canvas);
	static partial void HomeMain(Transform canvas);

	static void BuildHome()
	{
		GameObject canvas = Builder.Object("Canvas", null, false);
		HomeBattle(canvas.transform);
		HomeKnights(canvas.transform);
		HomeGuild(canvas.transform);
		HomeProgress(canvas.transform);
		HomeServices(canvas.transform);
		HomeMain(canvas.transform);
		Builder.Activate(new GameObject[0], canvas);
	}
}
