// Stand-in for the namespace UIAnimations, which the game only imports (a using line) and never uses.
namespace UIAnimations
{
	internal static class NamespaceStandIn { }
}
