// Stand-in for the namespace GUIAnimator, which the game only imports (a using line) and never uses.
namespace GUIAnimator
{
	internal static class NamespaceStandIn { }
}
