// Stand-in for the namespace Stores, which the game only imports (a using line) and never uses.
namespace Stores
{
	internal static class NamespaceStandIn { }
}
