// Stand-in for the namespace Spine.Unity, which the game only imports (a using line) and never uses.
namespace Spine.Unity
{
	internal static class NamespaceStandIn { }
}
