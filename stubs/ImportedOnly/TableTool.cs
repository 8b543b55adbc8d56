// Stand-in for the namespace TableTool, which the game only imports (a using line) and never uses.
namespace TableTool
{
	internal static class NamespaceStandIn { }
}
