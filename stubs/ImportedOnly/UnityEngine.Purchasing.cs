// Stand-in for the namespace UnityEngine.Purchasing, which the game only imports (a using line) and never uses.
namespace UnityEngine.Purchasing
{
	internal static class NamespaceStandIn { }
}
