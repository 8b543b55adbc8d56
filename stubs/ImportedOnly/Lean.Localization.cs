// Stand-in for the namespace Lean.Localization, which the game only imports (a using line) and never uses.
namespace Lean.Localization
{
	internal static class NamespaceStandIn { }
}
