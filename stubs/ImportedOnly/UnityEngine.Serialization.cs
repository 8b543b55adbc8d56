// Stand-in for the namespace UnityEngine.Serialization, which the game only imports (a using line) and never uses.
namespace UnityEngine.Serialization
{
	internal static class NamespaceStandIn { }
}
