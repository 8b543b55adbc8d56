// Stand-in for the namespace UI, which the game only imports (a using line) and never uses.
namespace UI
{
	internal static class NamespaceStandIn { }
}
