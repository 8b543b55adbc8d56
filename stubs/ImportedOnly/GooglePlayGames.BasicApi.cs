// Stand-in for the namespace GooglePlayGames.BasicApi, which the game only imports (a using line) and never uses.
namespace GooglePlayGames.BasicApi
{
	internal static class NamespaceStandIn { }
}
