// Stand-in for the namespace SmartLocalization, which the game only imports (a using line) and never uses.
namespace SmartLocalization
{
	internal static class NamespaceStandIn { }
}
