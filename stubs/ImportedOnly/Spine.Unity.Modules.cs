// Stand-in for the namespace Spine.Unity.Modules, which the game only imports (a using line) and never uses.
namespace Spine.Unity.Modules
{
	internal static class NamespaceStandIn { }
}
