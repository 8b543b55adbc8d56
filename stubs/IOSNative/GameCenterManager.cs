// Stand-in for the iOS Native asset's Game Center bridge (GameCenterManager, GK_Player, ISN_Result): the stand-in phone is
// an Android one, so no Game Center player is signed in unless a test sets IsPlayerAuthenticated.
public static class GameCenterManager
{
	static readonly GK_Player player = new GK_Player("G:local-player");

	public static bool IsPlayerAuthenticated { get; set; }

	public static GK_Player Player
	{
		get { return IsPlayerAuthenticated ? player : null; }
	}
}

public class GK_Player
{
	public GK_Player(string id) { Id = id; }

	public string Id { get; private set; }
}

public class ISN_Result
{
	public bool IsSucceeded { get; private set; }
}
