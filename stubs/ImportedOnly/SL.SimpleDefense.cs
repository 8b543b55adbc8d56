// Stand-in for the namespace SL.SimpleDefense, which the game only imports (a using line) and never uses.
namespace SL.SimpleDefense
{
	internal static class NamespaceStandIn { }
}
